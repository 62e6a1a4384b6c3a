/*
 * Turns the keyboard or the first gamepad into one set of logical button flags, rebuilt each
 * frame. update copies the last frame's flags into the prev fields, clears the current ones, polls
 * one device and then works out which buttons were let go this frame. The device is picked again
 * on every call: a connected gamepad is read and the keyboard is ignored. Callers should call
 * update once per frame before reading getKeySet, since the released flags compare this frame with
 * the one before.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game
{
    /* Gestiona el input del usuario tanto si viene de mando como si viene de
     * teclado, en caso de necesitarlo implementaría más tipos */
    public class InputManager
    {
        private KeySet keySet;

        /// <summary>
        /// Read again inside manageKeyboardInput before any key test, so this first snapshot is
        /// never what drives the flags.
        /// </summary>
        private KeyboardState keyState = Keyboard.GetState();

        /// <summary>
        /// Set on every update from the gamepad's connection state, so plugging or unplugging the
        /// pad switches the input source at once.
        /// </summary>
        private bool gamePadIsActive = false;

        /// <summary>
        /// Clears the current, released and previous flags so the first update finds no held
        /// buttons and reports no releases.
        /// </summary>
        public InputManager()
        {
            keySet.rightButton       = false;
            keySet.leftButton    = false;
            keySet.upButton = false;
            keySet.downButton        = false;
            keySet.XButton          = false;
            keySet.OButton          = false;
            keySet.CButton      = false;
            keySet.TButton = false;
            keySet.L1Button      = false;
            keySet.R1Button      = false;

            keySet.releasedRightButton       = false;
            keySet.releasedLeftButton    = false;
            keySet.releasedUpButton = false;
            keySet.releasedDownButton        = false;
            keySet.releasedXButton          = false;
            keySet.releasedOButton          = false;
            keySet.releasedCButton      = false;
            keySet.releasedTButton = false;
            keySet.releasedL1Button      = false;
            keySet.releasedR1Button      = false;

            keySet.prevRightButton       = false;
            keySet.prevLeftButton    = false;
            keySet.prevUpButton = false;
            keySet.prevDownButton        = false;
            keySet.prevXButton          = false;
            keySet.prevOButton          = false;
            keySet.prevCButton      = false;
            keySet.prevTButton = false;
            keySet.prevL1Button      = false;
            keySet.prevR1Button      = false;
        }

        public void update()
        {
            // These copies must come before the clearing below; otherwise prev would hold false
            // and no release could ever be detected.
            keySet.prevUpButton = keySet.upButton;
            keySet.prevRightButton = keySet.rightButton;
            keySet.prevDownButton = keySet.downButton;
            keySet.prevLeftButton = keySet.leftButton;
            keySet.prevXButton = keySet.XButton;
            keySet.prevOButton = keySet.OButton;
            keySet.prevCButton = keySet.CButton;
            keySet.prevTButton = keySet.TButton;
            keySet.prevL1Button = keySet.L1Button;
            keySet.prevR1Button = keySet.R1Button;
            keySet.prevL2Button = keySet.L2Button;
            keySet.prevStickDirection = keySet.stickDirection;


            // Flags are cleared and then set only by the polled device, so a button is true only
            // while it is held this frame; stickDirection -1 means no direction.
            keySet.upButton             = false;
            keySet.rightButton          = false;
            keySet.downButton           = false;
            keySet.leftButton           = false;
            keySet.XButton              = false;
            keySet.OButton              = false;
            keySet.CButton              = false;
            keySet.TButton              = false;
            keySet.L1Button             = false;
            keySet.R1Button             = false;
            keySet.L2Button             = false;
            keySet.stickDirection       = -1;

            // Only one device feeds the flags in a frame; the two are never merged.
            gamePadIsActive = GamePad.GetState(PlayerIndex.One).IsConnected;
            
            if (gamePadIsActive)
            {
                manageGamePadInput();
            }
            else
            {
                manageKeyboardInput();
            }

            // Reset first so each released flag is true for a single update and then drops back to
            // false.
            keySet.releasedUpButton = false;
            keySet.releasedRightButton = false;
            keySet.releasedDownButton = false;
            keySet.releasedLeftButton = false;
            keySet.releasedXButton = false;
            keySet.releasedOButton = false;
            keySet.releasedCButton = false;
            keySet.releasedTButton = false;
            keySet.releasedL1Button = false;
            keySet.releasedR1Button = false;
            keySet.releasedL2Button = false;

            // A release is a falling edge: for example, prevUpButton true and upButton false gives
            // releasedUpButton true for this frame only.
            if (keySet.prevUpButton && !keySet.upButton)
                keySet.releasedUpButton = true;

            if (keySet.prevRightButton && !keySet.rightButton)
                keySet.releasedRightButton = true;

            if (keySet.prevDownButton && !keySet.downButton)
                keySet.releasedDownButton = true;

            if (keySet.prevLeftButton && !keySet.leftButton)
                keySet.releasedLeftButton = true;

            if (keySet.prevXButton && !keySet.XButton)
                keySet.releasedXButton = true;

            if (keySet.prevOButton && !keySet.OButton)
                keySet.releasedOButton = true;

            if (keySet.prevCButton && !keySet.CButton)
                keySet.releasedCButton = true;

            if (keySet.prevTButton && !keySet.TButton)
                keySet.releasedTButton = true;

            if (keySet.prevL1Button && !keySet.L1Button)
                keySet.releasedL1Button = true;

            if (keySet.prevR1Button && !keySet.R1Button)
                keySet.releasedR1Button = true;

            if (keySet.prevL2Button && !keySet.L2Button)
                keySet.releasedL2Button = true;
        }

        private void manageKeyboardInput()
        {
            keyState = Keyboard.GetState();

            // Up is tested first, so holding Up and Down together sets only upButton; Right wins
            // over Left the same way.
            if (keyState.IsKeyDown(Keys.Up))
                keySet.upButton = true;
            else if (keyState.IsKeyDown(Keys.Down))
                keySet.downButton = true;

            if (keyState.IsKeyDown(Keys.Right))
                keySet.rightButton = true;
            else if (keyState.IsKeyDown(Keys.Left))
                keySet.leftButton = true;

            // The keyboard maps X, S, D, C and N to XButton, OButton, CButton, TButton and
            // L1Button; R1, L2 and stickDirection are not set here.
            if (keyState.IsKeyDown(Keys.X))
                keySet.XButton = true;

            if (keyState.IsKeyDown(Keys.S))
                keySet.OButton = true;

            if (keyState.IsKeyDown(Keys.D))
                keySet.CButton = true;

            if (keyState.IsKeyDown(Keys.C))
                keySet.TButton = true;

            if (keyState.IsKeyDown(Keys.N))
                keySet.L1Button = true;
        }

        /// <summary>
        /// Each GamePad.GetState call below polls player one's pad afresh.
        /// </summary>
        private void manageGamePadInput()
        {
            keySet.leftStickX = GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.X;
            keySet.leftStickY = GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.Y;
            keySet.rightStickX = GamePad.GetState(PlayerIndex.One).ThumbSticks.Right.X;
            keySet.rightStickY = GamePad.GetState(PlayerIndex.One).ThumbSticks.Right.Y;

            // A stick axis counts only past 0.7 either way, so small tilts leave stickDirection at
            // -1.
            if (keySet.leftStickX > 0.7f)
                keySet.stickDirection = 1;
            else if (keySet.leftStickX < -0.7f)
                keySet.stickDirection = 3;

            // The vertical test runs after the horizontal one and overwrites it: X 0.8 with Y 0.8
            // first gives 1, then ends at 0. Negative Y gives 2, so the codes go 0 up, 1 right, 2
            // down, 3 left.
            if (keySet.leftStickY < -0.7f)
                keySet.stickDirection = 2;
            else if (keySet.leftStickY > 0.7f)
                keySet.stickDirection = 0;

            if (GamePad.GetState(PlayerIndex.One).DPad.Up == ButtonState.Pressed)
                keySet.upButton = true;
            else if (GamePad.GetState(PlayerIndex.One).DPad.Down == ButtonState.Pressed)
                keySet.downButton = true;

            if (GamePad.GetState(PlayerIndex.One).DPad.Right == ButtonState.Pressed)
                keySet.rightButton = true;
            else if (GamePad.GetState(PlayerIndex.One).DPad.Left == ButtonState.Pressed)
                keySet.leftButton = true;

            // The pad's A, B, X and Y buttons fill XButton, OButton, CButton and TButton, matching
            // the keyboard keys X, S, D and C.
            if (GamePad.GetState(PlayerIndex.One).Buttons.A == ButtonState.Pressed)
                keySet.XButton = true;

            if (GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed)
                keySet.OButton = true;

            if (GamePad.GetState(PlayerIndex.One).Buttons.X == ButtonState.Pressed)
                keySet.CButton = true;

            if (GamePad.GetState(PlayerIndex.One).Buttons.Y == ButtonState.Pressed)
                keySet.TButton = true;

            if (GamePad.GetState(PlayerIndex.One).Buttons.LeftShoulder == ButtonState.Pressed)
                keySet.L1Button = true;

            if (GamePad.GetState(PlayerIndex.One).Buttons.RightShoulder == ButtonState.Pressed)
                keySet.R1Button = true;

            // The analog left trigger counts as pressed from 0.3 upward, which makes L2Button a
            // plain on/off flag.
            if (GamePad.GetState(PlayerIndex.One).Triggers.Left >= 0.3f)
                keySet.L2Button = true;
        }

        /// <summary>
        /// Gives back the flags built by the latest update; calling it before update in a frame
        /// returns the previous frame's state.
        /// </summary>
        public KeySet getKeySet()
        {
            return keySet;
        }
    }
}
