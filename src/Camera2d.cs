using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game
{
    public class Camera2d {

        public Camera2d(){
            // Default zoom is 2x; keys 0 and 9 switch between 2x and 1x at runtime.
            zoom = 2.0f;
            rotation = 0.0f;
            pos = Vector2.Zero;
            pos.Y = 0;
            pos.X = 0;
            posAux = Vector2.Zero;
        }

        public float zoom;
        public Matrix transform;
        public Vector2 pos;
        public Vector2 posAux;
        protected float rotation;
 
        public KeyboardState keyState;
        public int movementType = 3;


        /// <summary>
        /// The player argument is unused here; only the zoom keys are read.
        /// </summary>
        public void update(Player player)
        {
            keyState = Keyboard.GetState();

            if (keyState.IsKeyDown(Keys.D0)) {
                zoom = 2.0f;
            }
            else if (keyState.IsKeyDown(Keys.D9))
            {
                zoom = 1.0f;
            }
        }

        /// <summary>
        /// The zoom is whole-number only, since it takes an int.
        /// </summary>
        public void setZoom(int newZoom){
            zoom = newZoom;
        }

        // Auxiliar method for defining a transformation matrix.
        public Matrix get_transformation(GraphicsDeviceManager graphicsDevice)
        {
            // Matrix order matters: translate, then rotate, then scale, so pos is in world units
            // and zoom scales around the camera origin. The last translation is zero, so the world
            // origin maps to the screen's top-left corner.
            transform = // Translate things based on our camera position.
                Matrix.CreateTranslation(new Vector3(-pos.X, -pos.Y, 0)) *
                // Rotate our camera based on a rotation variable.
                Matrix.CreateRotationZ(rotation) *
                // Scale our camera based on the zoom variable.
                Matrix.CreateScale(new Vector3(zoom, zoom, 1)) *
                // Translate the bounding for our camera to ensure that our camera is at our
                // origin, or rather to line our camera up with the upper left corner of our screen.
                Matrix.CreateTranslation(new Vector3(0, 0, 0));
            return transform;
        }
    }
}
