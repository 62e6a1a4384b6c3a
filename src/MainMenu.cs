/*
 * Runs the game's menu: it builds a fixed table of menu screens, reads controller input each frame
 * to move through them, and draws the current one. setMenu fills screenArray, indexed by screen
 * number, with option positions, glyph-index strings, the IDs that choose an action, and "switch"
 * options that cycle through a list of values. Each frame, update reads edge-triggered input
 * (button newly pressed, or stick newly moved from neutral), moves the cursor, cycles switch
 * values and follows option IDs to other screens. It returns a State that keeps the menu, starts
 * the game or exits. update and draw share currentScreen and selectedOption. Screens 7 and 8 show
 * the ScoreManager high-score table instead of options, and screen 8 edits the three-letter name
 * at newScorePos in place.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

//CREACION DEL MENU//
namespace Game
{
    /// <summary>
    /// Holds the whole menu state between frames; the caller is expected to call update and then
    /// draw with the same instance, since both read currentScreen and selectedOption.
    /// </summary>
    public class MainMenu
    {
        /// <summary>
        /// kanjiImage is the glyph atlas for almost all text; kanjiImageBlack is drawn instead for
        /// highlighted rows and for the vertical romaji on screen 3; backgroundImage supplies one
        /// 16x16 tile that is repeated across the screen.
        /// </summary>
        private Texture2D kanjiImage, kanjiImageBlack, logoImage, backgroundImage;

        /// <summary>
        /// Origin of the background tiling grid; draw sets it back to (0,0) every frame before
        /// using it.
        /// </summary>
        private Vector2 pos = new Vector2(0, 0);

        /// <summary>
        /// Slots are addressed directly by screen number, so each screen's screenID equals its
        /// index and prevScreenID values are indices into this same array; only slots 0, 1, 2, 6,
        /// 7, 8 and 9 are filled by setMenu.
        /// </summary>
        public MenuScreen[] screenArray = new MenuScreen[10];   // me guardo todas las pantallas del menu

        /// <summary>
        /// Index into screenArray; 0 is the title, 7 the high-score table and 8 the name entry, and
        /// the other values must match a filled slot for update and draw to work.
        /// </summary>
        public int currentScreen = 0;
        /// <summary>
        /// Cursor index into the current screen's optionArray; it must stay below
        /// numSelectableOptions, which is why every screen change also sets it.
        /// </summary>
        private int selectedOption = 0;

        public SaveFileOption saveFileOption;

        /// <summary>
        /// Letter index (0..25) shown in the name slot being edited on screen 8; it wraps at both
        /// ends.
        /// </summary>
        private int symbol = 0; 
        /// <summary>
        /// Which of the three name characters is being edited on screen 8, from 0 to 2; reaching 3
        /// commits the name.
        /// </summary>
        private int namePos = 0;


        #region initialise menus
        /// <summary>
        /// Keeps the four textures and builds the screen table at once, so update and draw can be
        /// called as soon as the constructor returns.
        /// </summary>
        public MainMenu(Texture2D kanjiImage, Texture2D kanjiImageBlack, Texture2D logoImage, Texture2D backgroundImage)
        {
            this.kanjiImage = kanjiImage;
            this.kanjiImageBlack = kanjiImageBlack;
            this.logoImage = logoImage;
            this.backgroundImage = backgroundImage;
            // Must run before the first update or draw, because both index
            // screenArray[currentScreen].optionArray without checking for nulls.
            setMenu();
        }

        /// <summary>
        /// Rebuilds every screen from scratch, so calling it again also sets each switch's
        /// currentValue back to 0; option positions are pixel coordinates, and kanjiString and
        /// romajiString hold glyph indices into the kanji atlas.
        /// </summary>
        public void setMenu()
        {
            // intialise title screen 0
            screenArray[0].numOptions = 1;
            // numSelectableOptions limits how far the cursor wraps in update; on every screen here
            // it equals numOptions, so the cursor can reach all drawn options.
            screenArray[0].numSelectableOptions = 1;
            screenArray[0].screenID = 0;
            // A prevScreenID of -1 makes the cancel check at the end of update ignore X, so the
            // title screen has no screen to go back to.
            screenArray[0].prevScreenID = -1;
            // The option array is sized from numOptions, and draw loops up to that count, so the
            // two must agree.
            screenArray[0].optionArray = new MainMenuOption[screenArray[0].numOptions];
            // option 0
            screenArray[0].optionArray[0].pos.X = 64;
            screenArray[0].optionArray[0].pos.Y = 128;
            screenArray[0].optionArray[0].optionID = 0;
            screenArray[0].optionArray[0].kanjiString = new int[] { 255, 232, 191, 162, 255, 162, 165, 257, 169 };
            screenArray[0].optionArray[0].romajiString = new int[] { 45, 17, 4, 18, 18, 255, 18, 19, 0, 17, 19 };

            // intialise main menu, with title screen turned off (screen 1)
            screenArray[1].numOptions = 4;
            screenArray[1].numSelectableOptions = 4;
            screenArray[1].screenID = 1;
            screenArray[1].prevScreenID = 0;
            // prevSelectedOption is where the cursor lands when X goes back from this screen;
            // here, cancelling from screen 1 returns to the title with selectedOption 0.
            screenArray[1].prevSelectedOption = 0;
            screenArray[1].optionArray = new MainMenuOption[screenArray[1].numOptions];
            // option 0
            screenArray[1].optionArray[0].pos.X = 40;
            screenArray[1].optionArray[0].pos.Y = 32;
            // optionID picks the branch in update's enter switch; for example, ID 1 starts the
            // game at stage 0.
            screenArray[1].optionArray[0].optionID = 1;
            screenArray[1].optionArray[0].kanjiString = new int[] { 85, 126, 93, 100 };
            screenArray[1].optionArray[0].romajiString = new int[] { 31, 4, 6, 8, 13 };

            // option 1
            screenArray[1].optionArray[1].pos.X = 40;
            screenArray[1].optionArray[1].pos.Y = 80;
            screenArray[1].optionArray[1].optionID = 2;
            screenArray[1].optionArray[1].kanjiString = new int[] { 175, 151, 162, 159, 150 };
            screenArray[1].optionArray[1].romajiString = new int[] { 37, 8, 6, 7, 255, 18, 2, 14, 17, 4, 18 };

            // option 2
            screenArray[1].optionArray[2].pos.X = 40;
            screenArray[1].optionArray[2].pos.Y = 128;
            screenArray[1].optionArray[2].optionID = 3;
            screenArray[1].optionArray[2].kanjiString = new int[] { 177, 189, 257, 184, 257, 224 };
            screenArray[1].optionArray[2].romajiString = new int[] { 35, 17, 4, 4, 255, 13, 14, 3, 4 };

            // option 3
            screenArray[1].optionArray[3].pos.X = 40;
            screenArray[1].optionArray[3].pos.Y = 176;
            screenArray[1].optionArray[3].optionID = 4;
            screenArray[1].optionArray[3].kanjiString = new int[] { 154, 232, 161, 204, 195 };
            screenArray[1].optionArray[3].romajiString = new int[] { 44, 15, 19, 8, 14, 13, 18 };

            // intialise high score table screen
            screenArray[7].numOptions = 0;
            // With no options, update must not index this screen's optionArray, which is why
            // screen 7 skips all option input there.
            screenArray[7].numSelectableOptions = 0;
            screenArray[7].screenID = 7;
            screenArray[7].prevScreenID = 1;
            // Cancelling from the table returns to screen 1 with the cursor on option 1, the
            // option whose ID 2 opened this screen.
            screenArray[7].prevSelectedOption = 1;
            screenArray[7].optionArray = new MainMenuOption[screenArray[7].numOptions];

            // intialise high score name entry screen
            screenArray[8].numOptions = 0;
            screenArray[8].numSelectableOptions = 0;
            screenArray[8].screenID = 8;
            screenArray[8].prevScreenID = 1;
            // No prevSelectedOption is set here, and name entry never reaches the cancel check,
            // because update skips it while currentScreen is 8.
            screenArray[8].optionArray = new MainMenuOption[screenArray[8].numOptions];

            // intialise options screen
            screenArray[2].numOptions = 4;
            screenArray[2].numSelectableOptions = 4;
            screenArray[2].screenID = 2;
            screenArray[2].prevScreenID = 1;
            // Cancelling from the options screen puts the cursor back on screen 1 option 3, whose
            // ID 4 opened it.
            screenArray[2].prevSelectedOption = 3;
            screenArray[2].optionArray = new MainMenuOption[screenArray[2].numOptions];
            // option 0
            screenArray[2].optionArray[0].pos.X = 40;
            screenArray[2].optionArray[0].pos.Y = 32;
            screenArray[2].optionArray[0].optionID = 5;
            screenArray[2].optionArray[0].kanjiString = new int[] { 213, 257, 182, 104, 133, 100 };
            screenArray[2].optionArray[0].romajiString = new int[] { 34, 23, 8, 19, 255, 6, 0, 12, 4 };

            // option 1
            screenArray[2].optionArray[1].pos.X = 40;
            screenArray[2].optionArray[1].pos.Y = 80;
            screenArray[2].optionArray[1].optionID = 6;
            screenArray[2].optionArray[1].kanjiString = new int[] { 73, 61, 70, 67, 71, 112 };
            screenArray[2].optionArray[1].romajiString = new int[] { 32, 17, 4, 3, 8, 19, 18 };

            // option 2
            screenArray[2].optionArray[2].pos.X = 40;
            screenArray[2].optionArray[2].pos.Y = 128;
            screenArray[2].optionArray[2].optionID = 7;
            screenArray[2].optionArray[2].kanjiString = new int[] { 123, 105, 124 };
            screenArray[2].optionArray[2].romajiString = new int[] { 41, 0, 13, 6, 20, 0, 6, 4 };
            // type 1 marks a switch: update lets left/right cycle currentValue, and draw shows
            // values[currentValue] after the romaji text.
            screenArray[2].optionArray[2].type = 1;
            // numValues must equal the number of entries added to values, because update wraps
            // currentValue over 0..numValues-1 and draw looks it up with ElementAt.
            screenArray[2].optionArray[2].numValues = 2;
            screenArray[2].optionArray[2].currentValue = 0;
            screenArray[2].optionArray[2].values = new List<int[]>();
            screenArray[2].optionArray[2].values.Add(new int[] { 34, 13, 6 });
            screenArray[2].optionArray[2].values.Add(new int[] { 34, 18, 15 });

            // option 3
            screenArray[2].optionArray[3].pos.X = 40;
            screenArray[2].optionArray[3].pos.Y = 176;
            screenArray[2].optionArray[3].optionID = 8;
            screenArray[2].optionArray[3].kanjiString = new int[] { 68, 72 };
            screenArray[2].optionArray[3].romajiString = new int[] { 33, 4, 11, 4, 19, 4 };

            // intialise "erase data" screen
            screenArray[6].numOptions = 2;
            screenArray[6].numSelectableOptions = 2;
            screenArray[6].screenID = 6;
            screenArray[6].prevScreenID = 2;
            // Leaving this screen with X puts the cursor back on screen 2 option 3, the option
            // with ID 8 that opened it.
            screenArray[6].prevSelectedOption = 3;
            screenArray[6].optionArray = new MainMenuOption[screenArray[6].numOptions];
            // option 0
            screenArray[6].optionArray[0].pos.X = 40;
            screenArray[6].optionArray[0].pos.Y = 80;
            // IDs 17 and 18 both return to screen 2 with the cursor on option 3; only 17 also
            // clears the score table.
            screenArray[6].optionArray[0].optionID = 17;
            screenArray[6].optionArray[0].kanjiString = new int[] { 85, 61 };
            screenArray[6].optionArray[0].romajiString = new int[] { 54, 4, 18 };

            // option 1
            screenArray[6].optionArray[1].pos.X = 40;
            screenArray[6].optionArray[1].pos.Y = 128;
            screenArray[6].optionArray[1].optionID = 18;
            screenArray[6].optionArray[1].kanjiString = new int[] { 61, 61, 63 };
            screenArray[6].optionArray[1].romajiString = new int[] { 43, 14 };

            // intialise "stage select" screen
            screenArray[9].numOptions = 3;
            screenArray[9].numSelectableOptions = 3;
            screenArray[9].screenID = 9;
            screenArray[9].prevScreenID = 1;
            // Cancelling from stage select returns to screen 1 option 2, whose ID 3 opened this
            // screen.
            screenArray[9].prevSelectedOption = 2;
            screenArray[9].optionArray = new MainMenuOption[screenArray[9].numOptions];
            // option 0
            screenArray[9].optionArray[0].pos.X = 40;
            screenArray[9].optionArray[0].pos.Y = 32;
            // An ID of -1 matches no case in update's enter switch, so L1 on either switch does
            // nothing; only left/right change them.
            screenArray[9].optionArray[0].optionID = -1;
            screenArray[9].optionArray[0].kanjiString = new int[] { 162, 168, 257, 216 };
            screenArray[9].optionArray[0].romajiString = new int[] { 48, 19, 0, 6, 4 };
            screenArray[9].optionArray[0].type = 1;
            // Six values, so this switch yields stage indices 0..5 when the game starts from this
            // screen.
            screenArray[9].optionArray[0].numValues = 6;
            screenArray[9].optionArray[0].currentValue = 0;
            screenArray[9].optionArray[0].values = new List<int[]>();
            screenArray[9].optionArray[0].values.Add(new int[] { 48, 241 });
            screenArray[9].optionArray[0].values.Add(new int[] { 48, 242 });
            screenArray[9].optionArray[0].values.Add(new int[] { 31, 241 });
            screenArray[9].optionArray[0].values.Add(new int[] { 31, 242 });
            screenArray[9].optionArray[0].values.Add(new int[] { 31, 243 });
            screenArray[9].optionArray[0].values.Add(new int[] { 31, 244 });


            // option 1
            screenArray[9].optionArray[1].pos.X = 40;
            screenArray[9].optionArray[1].pos.Y = 80;
            screenArray[9].optionArray[1].optionID = -1;
            screenArray[9].optionArray[1].kanjiString = new int[] { 85, 61, 68, 61 };
            screenArray[9].optionArray[1].romajiString = new int[] { 31, 0, 2, 10, 6, 17, 14, 20, 13, 3 };
            screenArray[9].optionArray[1].type = 1;
            // Three values give background choices 0..2, which case 10 in update maps to the three
            // combinations of background flags.
            screenArray[9].optionArray[1].numValues = 3;
            screenArray[9].optionArray[1].currentValue = 0;
            screenArray[9].optionArray[1].values = new List<int[]>();
            screenArray[9].optionArray[1].values.Add(new int[] { 35, 14, 17 });
            screenArray[9].optionArray[1].values.Add(new int[] { 48, 10, 24 });
            screenArray[9].optionArray[1].values.Add(new int[] { 43, 14 });

            // option 2
            screenArray[9].optionArray[2].pos.X = 40;
            screenArray[9].optionArray[2].pos.Y = 176;
            // Only this option starts the game from stage select, by reading both switches above
            // it.
            screenArray[9].optionArray[2].optionID = 10;
            screenArray[9].optionArray[2].kanjiString = new int[] { 85, 126, 93, 100 };
            screenArray[9].optionArray[2].romajiString = new int[] { 31, 4, 6, 8, 13 };
        }
        #endregion

        /// <summary>
        /// Handles one frame of menu input and returns State.mainMenu unless an option starts the
        /// game or exits. Every press check pairs the current flag with the previous frame's flag,
        /// so holding a button acts once; stick moves count only when the previous stick direction
        /// was -1.
        /// </summary>
        public State update(KeySet keyset, AudioManager audioManager, ScoreManager scoreManager, EnemyManager enemyManager, Background background)
        {
            // name input highscore
            if (currentScreen == 8)
            {
                // Stick directions used in this method are 0 up, 1 right, 2 down and 3 left, each
                // accepted as an alternative to the matching button.
                if ((keyset.rightButton && !keyset.prevRightButton) || (keyset.stickDirection == 1 && keyset.prevStickDirection == -1))
                {
                    audioManager.playSound(1, 1000, 0.0f);
                    symbol++;
                    // Right wraps past the last letter: symbol 25 becomes 26 and is reset to 0.
                    if (symbol == 26)
                    {
                        symbol = 0;
                    }
                    // The letter is written straight into the ScoreManager entry, so draw shows it
                    // at once, before anything is saved.
                    scoreManager.highScores[scoreManager.newScorePos].name[namePos] = symbol;
                }
                else if ((keyset.leftButton && !keyset.prevLeftButton) || (keyset.stickDirection == 3 && keyset.prevStickDirection == -1))
                {
                    audioManager.playSound(1, 1000, 0.0f);
                    symbol--;
                    // Left from letter 0 gives -1, which wraps to 25.
                    if (symbol == -1)
                    {
                        symbol = 25;
                    }
                    scoreManager.highScores[scoreManager.newScorePos].name[namePos] = symbol;
                }

                // L1 commits the current letter and moves to the next slot; the letter is already
                // stored, so only the position changes.
                if (keyset.L1Button && !keyset.prevL1Button)
                {
                    namePos++;
                    // After the third letter (namePos 2 becomes 3), scores are saved and the table
                    // screen is shown; namePos and symbol are reset for the next entry.
                    if (namePos == 3)
                    {
                        scoreManager.saveScores();
                        currentScreen = 7;
                        namePos = 0;
                        symbol = 0;
                    }
                    else
                    {
                        symbol = 0;
                        // The new slot starts at letter 0 so it is visible as soon as the cursor
                        // reaches it.
                        scoreManager.highScores[scoreManager.newScorePos].name[namePos] = symbol;
                    }
                }
                else if (keyset.XButton && !keyset.prevXButton)
                {
                    // X at the first slot does nothing, so namePos never goes below 0.
                    if (namePos > 0)
                    {
                        // The slot being left is set to 255, the same value draw uses for blank
                        // score digits, before stepping back.
                        scoreManager.highScores[scoreManager.newScorePos].name[namePos] = 255;
                        namePos--;
                        // symbol takes the stored letter of the earlier slot, so the next
                        // left/right press continues from that letter instead of from the old one.
                        symbol = scoreManager.highScores[scoreManager.newScorePos].name[namePos];
                    }

                }

            }
            else
            {
                // Screen 7 has no options, so it skips all option input; screen 8 is handled
                // above. Screen 7 still reaches the cancel check at the end of this method.
                if (currentScreen != 7)
                {
                    // up/down
                    if (screenArray[currentScreen].numOptions > 1)
                    {
                        if ((keyset.downButton && !keyset.prevDownButton) || (keyset.stickDirection == 2 && keyset.prevStickDirection == -1))
                        {
                            // Down wraps within numSelectableOptions: with 4 options, down from 3
                            // gives 0.
                            if (selectedOption < (screenArray[currentScreen].numSelectableOptions - 1))
                            {
                                selectedOption++;
                            }
                            else
                            {
                                selectedOption = 0;
                            }
                            audioManager.playSound(1, 1000, 0.0f);
                        }
                        if ((keyset.upButton && !keyset.prevUpButton) || (keyset.stickDirection == 0 && keyset.prevStickDirection == -1))
                        {
                            if (selectedOption > 0)
                            {
                                selectedOption--;
                            }
                            else
                            {
                                // Up from the first option wraps to the last; with 4 options, 0
                                // becomes 3.
                                selectedOption = (screenArray[currentScreen].numSelectableOptions - 1);
                            }
                            audioManager.playSound(1, 1000, 0.0f);
                        }
                    }

                    // left/right
                    if (screenArray[currentScreen].optionArray[selectedOption].type == 1)  // si es de tipo switch mira izquierda y derecha
                    {
                        // Both directions are checked in the same frame; pressing left and right
                        // together moves the value back and then forward again.
                        if ((keyset.leftButton && !keyset.prevLeftButton) || (keyset.stickDirection == 3 && keyset.prevStickDirection == -1))
                        {
                            // Switch values wrap over 0..numValues-1 in both directions; with
                            // numValues 6, left from 0 gives 5.
                            if (screenArray[currentScreen].optionArray[selectedOption].currentValue > 0)
                            {
                                screenArray[currentScreen].optionArray[selectedOption].currentValue--;
                            }
                            else
                            {
                                screenArray[currentScreen].optionArray[selectedOption].currentValue = (screenArray[currentScreen].optionArray[selectedOption].numValues - 1);
                            }
                            audioManager.playSound(1, 1000, 0.0f);
                        }
                        if ((keyset.rightButton && !keyset.prevRightButton) || (keyset.stickDirection == 1 && keyset.prevStickDirection == -1))
                        {
                            // Right from the last value wraps to 0; with numValues 3, 2 becomes 0.
                            if (screenArray[currentScreen].optionArray[selectedOption].currentValue < (screenArray[currentScreen].optionArray[selectedOption].numValues - 1))
                            {
                                screenArray[currentScreen].optionArray[selectedOption].currentValue++;
                            }
                            else
                            {
                                screenArray[currentScreen].optionArray[selectedOption].currentValue = 0;
                            }
                            audioManager.playSound(1, 1000, 0.0f);
                        }
                    }

                    // elijo enter
                    if (keyset.L1Button && !keyset.prevL1Button)
                    {
                        // The action depends on the selected option's ID, not its position, so the
                        // same ID acts the same on every screen; IDs without a case, such as 7 and
                        // -1, do nothing on enter.
                        switch (screenArray[currentScreen].optionArray[selectedOption].optionID)
                        {
                            // Leaving the title goes to screen 1 with the cursor reset to its
                            // first option.
                            case 0:
                                audioManager.playSound(2, 1000, 0.0f);
                                currentScreen = 1;
                                selectedOption = 0;
                                break;
                            case 1:                        //1	empezar
                                // Starting from the main menu always uses stage 0 and the full
                                // background with clouds, whatever the stage-select switches hold.
                                audioManager.playInstance(0, -1);
                                audioManager.playSound(2, 1000, 0.0f);
                                enemyManager.stage = 0;     //primera fase
                                background.drawBackground = true;
                                background.drawClouds = true;
                                background.drawFlatColor = false;
                                // Returning here skips the cancel check below, so an X pressed in
                                // the same frame has no effect.
                                return State.game;
                            case 2:
                                audioManager.playSound(2, 1000, 0.0f);
                                // selectedOption is left unchanged, which is harmless because
                                // screen 7 reads no options; X later sets it from
                                // prevSelectedOption.
                                currentScreen = 7;
                                break;
                            case 3:
                                audioManager.playSound(2, 1000, 0.0f);
                                currentScreen = 9;
                                selectedOption = 0;
                                break;
                            case 4:
                                audioManager.playSound(2, 1000, 0.0f);
                                currentScreen = 2;
                                selectedOption = 3;                 //está situado en la opcion 3 de la matrix
                                break;
                            case 5:
                                // Exits without a sound and without changing the screen.
                                return State.exit;
                            case 6:
                                // ID 6 is accepted and does nothing.
                                break;
                            case 8:
                                audioManager.playSound(2, 1000, 0.0f);
                                // The erase screen opens with the cursor on option 1 (ID 18), so
                                // L1 right away returns without clearing the table.
                                currentScreen = 6;
                                selectedOption = 1;
                                break;
                            // Stage-select start: the stage is the stage switch's index (0..5) and
                            // the background style comes from the second switch's index (0..2);
                            // both are read from this screen's own options, so option order on
                            // screen 9 must stay as set up.
                            case 10:
                                audioManager.playSound(2, 1000, 0.0f);
                                // Example: the switch left on its fourth value gives currentValue
                                // 3, so the game starts at stage 3.
                                enemyManager.stage = screenArray[currentScreen].optionArray[0].currentValue;

                                // Index 0 gives the full background with clouds, 1 a flat color
                                // with clouds, and 2 a flat color only.
                                switch (screenArray[currentScreen].optionArray[1].currentValue)
                                {
                                    case 0:
                                        background.drawBackground = true;
                                        background.drawClouds = true;
                                        background.drawFlatColor = false;
                                        break;
                                    case 1:
                                        background.drawBackground = false;
                                        background.drawClouds = true;
                                        background.drawFlatColor = true;
                                        break;
                                    case 2:
                                        background.drawBackground = false;
                                        background.drawClouds = false;
                                        background.drawFlatColor = true;
                                        break;
                                }

                                return State.game;
                            case 17:
                                audioManager.playSound(2, 1000, 0.0f);
                                // The score table is cleared before returning to the options
                                // screen.
                                scoreManager.resetTable();
                                currentScreen = 2;                
                                selectedOption = 3;
                                break;
                            case 18:
                                audioManager.playSound(2, 1000, 0.0f);
                                currentScreen = 2;
                                selectedOption = 3;
                                break;
                        }
                    }
                }
            }
            // pulsar X y volver atras (cancelar); en la pantalla 8 X solo retrocede una letra
            if (currentScreen != 8 && keyset.XButton & !keyset.prevXButton)                                          //Cancelar
            {
                // Only a screen with a previous screen can go back; the title, with -1, stays
                // where it is.
                if (screenArray[currentScreen].prevScreenID != -1)
                {
                    audioManager.playSound(2, 1000, 0.0f);
                    // The cursor is set before currentScreen changes, because prevSelectedOption
                    // must be read from the screen being left.
                    selectedOption = screenArray[currentScreen].prevSelectedOption;        //nos vamos a la opcion previa y a la pantalla anterior
                    currentScreen = screenArray[currentScreen].prevScreenID;
                }
            }
            // Any frame that neither starts the game nor exits stays in the menu, including frames
            // where the screen changed.
            return State.mainMenu;
        }


        /// <summary>
        /// Draws the tiled background and then either the high-score table (screens 7 and 8) or the
        /// current screen's options, cursor and title logo; glyphs come from 12x12 atlas cells and
        /// are mostly spaced 12 or 18 pixels apart.
        /// </summary>
        public void draw(GameTime gameTime, SpriteBatch spriteBatch, ScoreManager scoreManager)
        {
            Vector2 cellPos = new Vector2(0, 0);

            // The tiling origin is reset each frame, so the background always starts at the
            // top-left corner.
            pos.X = 0;
            pos.Y = 0;
            // draw the background piece by piece
            for (int i = 0; i < 20; i++)
            {
                cellPos.X = pos.X + (i * 16);
                for (int j = 0; j < 15; j++)
                {
                    cellPos.Y = pos.Y + (j * 16);

                    // 20 by 15 tiles of 16 pixels cover 320x240 pixels; the tiles use layer depth
                    // 0.1 while every other sprite here uses 0.
                    spriteBatch.Draw(backgroundImage, cellPos, new Rectangle(0, 0, 16, 16), Color.White,
                        0, Vector2.Zero, 1, 0, 0.1f);
                }
            }
            // Name entry shows the same table as screen 7, but the row at newScorePos is drawn
            // with the black atlas so the entry being edited stands out.
            if (currentScreen == 8)        //introducir nombre high scores
            {
                cellPos.Y = 32;
                // Each row is 18 pixels below the previous one, starting at y 32; the number of
                // rows follows the length of highScores.
                for (int i = 0; i < scoreManager.highScores.Length; i++)
                {
                    cellPos.X = 32;
                    // position character
                    if (i == scoreManager.newScorePos)
                    {
                        // The rank glyph is the atlas cell at column i of row 8, so row index 0
                        // uses the first cell of that row.
                        spriteBatch.Draw(kanjiImageBlack, cellPos, new Rectangle(i * 12, (8 * 12), 12, 12), Color.White,
                            0, Vector2.Zero, 1, 0, 0);
                    }
                    else
                    {
                        spriteBatch.Draw(kanjiImage, cellPos, new Rectangle(i * 12, (8 * 12), 12, 12), Color.White,
                            0, Vector2.Zero, 1, 0, 0);
                    }
                    cellPos.X += (1 * 18);
                    // Rank glyph and gap take 18 + 8 pixels, so each name starts 26 pixels to the
                    // right of the rank.
                    cellPos.X += 8;       
                    // 名前 - name
                    if (i == scoreManager.newScorePos)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            // Name letters are read from row 0 of the atlas, column name[j]; this
                            // is the same 0..25 index that update writes.
                            spriteBatch.Draw(kanjiImageBlack, cellPos, new Rectangle(scoreManager.highScores[i].name[j] * 12, 0, 12, 12), Color.White,
                                0, Vector2.Zero, 1, 0, 0);
                            cellPos.X += (1 * 18);
                        }
                    }
                    else
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            spriteBatch.Draw(kanjiImage, cellPos, new Rectangle(scoreManager.highScores[i].name[j] * 12, 0, 12, 12), Color.White,
                                0, Vector2.Zero, 1, 0, 0);
                            cellPos.X += (1 * 18);
                        }
                    }
                    // 得点 - highscore
                    int num = scoreManager.highScores[i].score;
                    // Splits the score into seven right-aligned decimal digits; for example, 4520
                    // becomes [255, 255, 255, 4, 5, 2, 0], and a score of 0 leaves every slot at
                    // 255.
                    int[] array = new int[7];
                    for (int j = 6; j >= 0; j--)
                    {
                        if (num > 0)
                        {
                            array[j] = num % 10;
                            num /= 10;
                        }
                        else
                        {
                            array[j] = 255; // leading zeros are blank
                        }
                    }
                    // An extra 18-pixel gap separates the name from the score.
                    cellPos.X += (1 * 18);
                    if (i == scoreManager.newScorePos)
                    {
                        // Only digits 1 to 6 are drawn, so six digit positions are shown and
                        // array[0] never appears; digits use row 8 of the atlas, the same row as
                        // the rank glyphs.
                        for (int j = 1; j < 7; j++)
                        {
                            spriteBatch.Draw(kanjiImageBlack, cellPos, new Rectangle(array[j] * 12, (8 * 12), 12, 12), Color.White,
                                0, Vector2.Zero, 1, 0, 0);
                            cellPos.X += (1 * 18);
                        }
                    }
                    else
                    {
                        for (int j = 1; j < 7; j++)
                        {
                            spriteBatch.Draw(kanjiImage, cellPos, new Rectangle(array[j] * 12, (8 * 12), 12, 12), Color.White,
                                0, Vector2.Zero, 1, 0, 0);
                            cellPos.X += (1 * 18);
                        }
                    }

                    cellPos.Y += (1 * 18);
                }
            }
            else if (currentScreen == 7)
            {
                cellPos.Y = 32;
                // Same layout as the name-entry table, but every row uses the normal atlas because
                // no entry is highlighted.
                for (int i = 0; i < scoreManager.highScores.Length; i++)
                {
                    cellPos.X = 32;
                    // posicion character
                    spriteBatch.Draw(kanjiImage, cellPos, new Rectangle(i * 12, (8 * 12), 12, 12), Color.White,
                        0, Vector2.Zero, 1, 0, 0);
                    cellPos.X += (1 * 18);
                    cellPos.X += 8;
                    for (int j = 0; j < 3; j++)
                    {          // name
                        spriteBatch.Draw(kanjiImage, cellPos, new Rectangle(scoreManager.highScores[i].name[j] * 12, 0, 12, 12), Color.White,
                            0, Vector2.Zero, 1, 0, 0);
                        cellPos.X += (1 * 18);
                    }
                    int num = scoreManager.highScores[i].score;
                    int[] array = new int[7];
                    for (int j = 6; j >= 0; j--)
                    {
                        if (num > 0)
                        {
                            array[j] = num % 10;
                            num /= 10;
                        }
                        else
                        {
                            array[j] = 255; // leading zeros are blank
                        }
                    }
                    cellPos.X += (1 * 18);
                    // As on screen 8, only the six lowest digit positions are drawn.
                    for (int j = 1; j < 7; j++)
                    {            // highscore
                        spriteBatch.Draw(kanjiImage, cellPos, new Rectangle(array[j] * 12, (8 * 12), 12, 12), Color.White,
                            0, Vector2.Zero, 1, 0, 0);
                        cellPos.X += (1 * 18);
                    }

                    cellPos.Y += (1 * 18);
                }
            }
            else
            {
                // draw the options
                for (int i = 0; i < screenArray[currentScreen].numOptions; i++)
                {
                    // option pos
                    cellPos.Y = screenArray[currentScreen].optionArray[i].pos.Y;
                    // draw kanji
                    for (int j = 0; j < screenArray[currentScreen].optionArray[i].kanjiString.Length; j++)
                    {
                        // Kanji glyphs sit side by side 12 pixels apart, starting at the option's
                        // position.
                        cellPos.X = screenArray[currentScreen].optionArray[i].pos.X + (j * 12);
                        // calculamos la posicion con xy pero el texture kanji está en row
                        Point texturePos = new Point();
                        // The atlas is read as a grid 30 cells wide, so a glyph index n comes from
                        // column n % 30, row n / 30; for example, index 65 gives column 5, row 2,
                        // the 12x12 rectangle at (60, 24).
                        texturePos.X = (screenArray[currentScreen].optionArray[i].kanjiString[j]) % 30;
                        texturePos.Y = (screenArray[currentScreen].optionArray[i].kanjiString[j]) / 30;
                        spriteBatch.Draw(kanjiImage, cellPos, new Rectangle(texturePos.X * 12, texturePos.Y * 12, 12, 12), Color.White,
                            0, Vector2.Zero, 1, 0, 0);
                    }
                    // On screen 3 the first three options show their romaji as a vertical column
                    // 16 pixels right of the option, from the black atlas and indexed as a
                    // 9-column grid instead of 30.
                    if (currentScreen == 3 && i < 3)
                    {
                        cellPos.X = screenArray[currentScreen].optionArray[i].pos.X + (1 * 16);
                        // draw romaji
                        for (int j = 0; j < screenArray[currentScreen].optionArray[i].romajiString.Length; j++)
                        {
                            // Each romaji glyph here moves down 12 pixels while X stays fixed.
                            cellPos.Y = screenArray[currentScreen].optionArray[i].pos.Y + (j * 12);
                            Point texturePos = new Point();
                            texturePos.X = (screenArray[currentScreen].optionArray[i].romajiString[j]) % 9;
                            texturePos.Y = (screenArray[currentScreen].optionArray[i].romajiString[j]) / 9;
                            spriteBatch.Draw(kanjiImageBlack, cellPos, new Rectangle(texturePos.X * 12, texturePos.Y * 12, 12, 12), Color.White,
                                0, Vector2.Zero, 1, 0, 0);
                        }
                    }
                    else
                    {
                        // Elsewhere the romaji line is drawn 16 pixels below the kanji line, with
                        // the same 30-column indexing and 12-pixel spacing.
                        cellPos.Y = screenArray[currentScreen].optionArray[i].pos.Y + (1 * 16);
                        // draw romaji
                        for (int j = 0; j < screenArray[currentScreen].optionArray[i].romajiString.Length; j++)
                        {
                            cellPos.X = screenArray[currentScreen].optionArray[i].pos.X + (j * 12);
                            Point texturePos = new Point();
                            texturePos.X = (screenArray[currentScreen].optionArray[i].romajiString[j]) % 30;
                            texturePos.Y = (screenArray[currentScreen].optionArray[i].romajiString[j]) / 30;
                            spriteBatch.Draw(kanjiImage, cellPos, new Rectangle(texturePos.X * 12, texturePos.Y * 12, 12, 12), Color.White,
                                0, Vector2.Zero, 1, 0, 0);
                        }

                        // there is switch
                        if (screenArray[currentScreen].optionArray[i].type == 1)
                        {
                            // The switch display continues on the same line after the romaji, so j
                            // starts at the romaji length, counted in 12-pixel columns.
                            int j = screenArray[currentScreen].optionArray[i].romajiString.Length;
                            // load the first kanji
                            cellPos.X = screenArray[currentScreen].optionArray[i].pos.X + (j * 12);
                            Point texturePos = new Point();
                            // Fixed cell (27, 0) is drawn just before the value and cell (28, 0)
                            // just after it.
                            texturePos.X = 27;
                            texturePos.Y = 0;
                            spriteBatch.Draw(kanjiImage, cellPos, new Rectangle(texturePos.X * 12, texturePos.Y * 12, 12, 12), Color.White,
                                0, Vector2.Zero, 1, 0, 0);
                            // j keeps counting across the value glyphs; for ID 7, with 8 romaji
                            // glyphs, the opening cell is at column 8, three value glyphs at 9-11,
                            // and the closing cell at column 12 (x 40 + 144 = 184).
                            j++;
                            // draw current value kanjis
                            for (int k = 0; k < screenArray[currentScreen].optionArray[i].values.ElementAt(screenArray[currentScreen].optionArray[i].currentValue).Length; k++, j++)
                            {
                                cellPos.X = screenArray[currentScreen].optionArray[i].pos.X + (j * 12);
                                texturePos.X = (screenArray[currentScreen].optionArray[i].values.ElementAt(screenArray[currentScreen].optionArray[i].currentValue)[k]) % 30;
                                texturePos.Y = (screenArray[currentScreen].optionArray[i].values.ElementAt(screenArray[currentScreen].optionArray[i].currentValue)[k]) / 30;
                                spriteBatch.Draw(kanjiImage, cellPos, new Rectangle(texturePos.X * 12, texturePos.Y * 12, 12, 12), Color.White,
                                    0, Vector2.Zero, 1, 0, 0);
                            }
                            // load the last kanji
                            cellPos.X += (1 * 12);
                            // cellPos.X still holds the last value glyph's position, so adding 12
                            // puts the closing cell right after the value.
                            texturePos.X = 28;
                            texturePos.Y = 0;
                            spriteBatch.Draw(kanjiImage, cellPos, new Rectangle(texturePos.X * 12, texturePos.Y * 12, 12, 12), Color.White,
                                0, Vector2.Zero, 1, 0, 0);
                        }
                    }
                }
                // draw selection mark/cursor
                if (currentScreen != 0 && screenArray[currentScreen].numSelectableOptions > 1)
                {
                    // The cursor glyph, atlas cell (16, 8), sits 16 pixels left of the selected
                    // option and 8 pixels below its top; it is not drawn on the title or on
                    // screens with one selectable option.
                    cellPos.X = screenArray[currentScreen].optionArray[selectedOption].pos.X + ((-1) * 16);
                    cellPos.Y = screenArray[currentScreen].optionArray[selectedOption].pos.Y + 8;
                    spriteBatch.Draw(kanjiImage, cellPos, new Rectangle(16 * 12, 8 * 12, 12, 12), Color.White,
                        0, Vector2.Zero, 1, 0, 0);
                }
                // draw logo if it's the initial screen
                if (currentScreen == 0)
                {
                    // The logo is a 108x36 region drawn at (72, 56), only on the title screen,
                    // above the title's single option at y 128.
                    Vector2 logo_pos = new Vector2(72, 56);

                    spriteBatch.Draw(logoImage, logo_pos, new Rectangle(0, 0, 108, 36), Color.White,
                        0, Vector2.Zero, 1, 0, 0);
                }
            }
        }
    }
}
