/*
 * Holds one input snapshot: four stick axes, a stick direction with its previous value, and for
 * each of eleven buttons a current state, a released flag and a previous state.
 */
namespace Game
{
    public struct KeySet
    {
        public float leftStickX, leftStickY, rightStickX, rightStickY;
        public int stickDirection;
        public int prevStickDirection;
        public bool rightButton, leftButton, upButton, downButton, XButton, OButton, CButton, TButton, L1Button, R1Button, L2Button;
        public bool releasedRightButton, releasedLeftButton, releasedUpButton, releasedDownButton, releasedXButton, releasedOButton,
        releasedCButton, releasedTButton, releasedL1Button, releasedR1Button, releasedL2Button;
        public bool prevRightButton, prevLeftButton, prevUpButton, prevDownButton, prevXButton, prevOButton, prevCButton,
        prevTButton, prevL1Button, prevR1Button, prevL2Button;
    }
}
