/*
 * Declares data for menus: save-file actions and a score paired with an int-array name. An option
 * has a position, two int strings, a type, and a list of values with a current index. A screen
 * groups options and records the previous screen and selected option.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Game
{
    public enum SaveFileOption { newGame, continueGame, rename, move, copy, delete };
    public struct ScoreInfo {
        public int score;
        public int[] name;
    }

    public struct MainMenuOption
    {
        public Vector2 pos;
        public int[] kanjiString;
        public int[] romajiString;
        public int optionID;
        public int type;
        public List<int[]> values;
        public int numValues;
        public int currentValue;
    }

    public struct MenuScreen
    {
        public int numOptions;
        public int numSelectableOptions;
        public MainMenuOption[] optionArray;
        public int screenID;
        public int prevScreenID;
        public int prevSelectedOption;
    }
}
