/*
 * Plays the game's audio through XNA. One-shot effects fire straight from a preloaded array.
 * Looping instances carry their own volume state so they can fade over many frames. The play,
 * stop, fade and pause calls only set flags and targets on an instance's entry, and update, called
 * once per frame, steps vol by fadeSpeed and pushes it to the instance. Volumes are integers in
 * thousandths of full volume, so 1000 is full and 500 is half.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Game
{
    /// <summary>
    /// Playback state for one looping instance, with vol, maxVol and fadeSpeed in thousandths of
    /// full volume. The methods below never leave fadeIn and fadeOut both set, so update moves the
    /// volume in one direction at a time.
    /// </summary>
    public struct instanceData {
        public SoundEffectInstance soundInstance;
        public bool fade;
        public int vol;
        public int maxVol;
        public int fadeSpeed;
        public bool fadeIn;
        public bool fadeOut;

        public bool pausedByStart;
        public bool stopAfterFade;        
        
    }
    public class AudioManager
    {
        SoundEffect soundEffect;
        SoundEffectInstance soundEffectInstance;
        SoundEffectInstance soundEffectInstance2;
        Song song;
        public SoundEffect[] soundArray=new SoundEffect[12];
        /// <summary>
        /// Entries are structs, so they are always changed through instanceArray[id].field; editing
        /// a local copy would leave the array unchanged.
        /// </summary>
        public instanceData[] instanceArray = new instanceData[1];
        bool init=true;
        int cont = 0;
        int vol = 1000;
        public AudioManager(ContentManager Content)
        {
            SoundEffect.MasterVolume = 1.0f;            
            
            // The index of each load is the id callers pass to playSound.
            soundArray[0] = Content.Load<SoundEffect>("Audio/menuBack");
            soundArray[1] = Content.Load<SoundEffect>("Audio/moveOption");
            soundArray[2] = Content.Load<SoundEffect>("Audio/selectOption");
            soundArray[3] = Content.Load<SoundEffect>("Audio/shoot1");
            soundArray[4] = Content.Load<SoundEffect>("Audio/explosion1");
            soundArray[5] = Content.Load<SoundEffect>("Audio/explosion2");
            soundArray[6] = Content.Load<SoundEffect>("Audio/absorb1");
            soundArray[7] = Content.Load<SoundEffect>("Audio/absorb2");
            soundArray[8] = Content.Load<SoundEffect>("Audio/explosionPlayer");
            soundArray[9] = Content.Load<SoundEffect>("Audio/overheatAdvise");
            soundArray[10] = Content.Load<SoundEffect>("Audio/overheat");
            soundArray[11] = Content.Load<SoundEffect>("Audio/menuBack");

            // Instance 0 is the only looping track, and its maxVol of 500 caps it at half volume
            // whenever it is played or faded in.
            instanceArray[0].soundInstance = Content.Load<SoundEffect>("Audio/virgo").CreateInstance();
            instanceArray[0].soundInstance.IsLooped = true;
            instanceArray[0].maxVol = 500;

        }

        public void playSound(int id, int vol, float pan) {
            // Converts vol from thousandths to the 0 to 1 range that Play expects, so 750 becomes
            // 0.75; the 0 is pitch, and pan runs from -1 (left) to 1 (right).
            soundArray[id].Play((float)vol / 1000, 0, pan);
        }
        public void playInstance(int id,int fadeSpeed) {
            
            // A call during a fade-out turns it into a fade-in from the current vol, keeping the
            // old fadeSpeed, because the fadeSpeed argument is read only when the instance is not
            // already playing.
            if (instanceArray[id].fadeOut) instanceArray[id].fadeIn = true;
            instanceArray[id].fadeOut = false;
            if (instanceArray[id].soundInstance.State != SoundState.Playing) {
                instanceArray[id].soundInstance.Play();
                // A fadeSpeed of -1 starts at maxVol at once; any other value starts silent and
                // rises by fadeSpeed per update, so maxVol 500 with fadeSpeed 25 is reached after
                // 20 updates.
                if (fadeSpeed == -1)
                {
                    instanceArray[id].soundInstance.Volume = instanceArray[id].maxVol / 1000f;
                    instanceArray[id].vol = instanceArray[id].maxVol;
                }
                else
                {
                    instanceArray[id].fadeIn = true;
                    instanceArray[id].vol = 0;
                    instanceArray[id].soundInstance.Volume = 0;
                    instanceArray[id].fadeSpeed = fadeSpeed;
                }
            }
        }
        public void stopInstance(int id,int fadeSpeed) {
            instanceArray[id].fadeIn = false;
            // A fadeSpeed of -1 stops at once; otherwise update lowers vol and stops the instance
            // when it reaches 0.
            if (fadeSpeed == -1) instanceArray[id].soundInstance.Stop();
            else
            {
                instanceArray[id].fadeOut = true;
                instanceArray[id].fadeSpeed = fadeSpeed;
                instanceArray[id].stopAfterFade = true;
            }
        }
        public void pauseInstance(int id) {
            instanceArray[id].soundInstance.Pause();
        }
        public void resumeInstance(int id) {
            instanceArray[id].soundInstance.Resume();
        }
        public void fadeOutInstance(int id, int fadeSpeed)
        {
            // Unlike stopInstance, the instance keeps playing at volume 0 after the fade ends, and
            // fadeOut stays set until a fade-in or play call clears it.
            instanceArray[id].fadeIn = false;           
            instanceArray[id].fadeOut = true;
            instanceArray[id].fadeSpeed = fadeSpeed;
            instanceArray[id].stopAfterFade = false;
        }
        public void fadeInInstance(int id, int fadeSpeed)
        {
            // Rises from the current vol toward maxVol, so it picks up where an earlier fade-out
            // left off.
            instanceArray[id].fadeIn = true;
            instanceArray[id].fadeOut = false;
            instanceArray[id].fadeSpeed = fadeSpeed;
            instanceArray[id].stopAfterFade = false;
        }
        public void setVolumeInstance(int id,int vol) {
            // Sets only the output level and leaves the stored vol as it was, so the next fade
            // step in update overwrites it with vol plus or minus fadeSpeed.
            instanceArray[id].soundInstance.Volume = vol / 1000f;
        }
        public void loopInstance(int id,bool loop) {
            // IsLooped changes only while the instance is not playing; a call made during playback
            // has no effect.
            if(instanceArray[id].soundInstance.State != SoundState.Playing) instanceArray[id].soundInstance.IsLooped = loop;
        }
        public void update() {
           
            for (int i = 0; i < instanceArray.Length; i++)
            {
                if (instanceArray[i].fadeIn) {
                    // The check comes before the step, so vol can pass maxVol by less than
                    // fadeSpeed (maxVol 500 with fadeSpeed 30 goes 480 to 510), and the next
                    // update then ends the fade.
                    if (instanceArray[i].vol<instanceArray[i].maxVol)
                    {
                        instanceArray[i].vol += instanceArray[i].fadeSpeed;
                        instanceArray[i].soundInstance.Volume = instanceArray[i].vol / 1000f;
                    }
                    else instanceArray[i].fadeIn = false;
                }
                if (instanceArray[i].fadeOut) {
                   
                    if (instanceArray[i].vol>0)
                    {
                        instanceArray[i].vol -= instanceArray[i].fadeSpeed;
                        // Clamps at 0 so Volume is never set negative: vol 20 with fadeSpeed 30
                        // gives 0, not -10.
                        if (instanceArray[i].vol < 0) instanceArray[i].vol = 0;
                        instanceArray[i].soundInstance.Volume = instanceArray[i].vol / 1000f;
                    }
                    else if (instanceArray[i].stopAfterFade)
                    {
                        instanceArray[i].fadeOut = false;
                        instanceArray[i].soundInstance.Stop();
                    }
                }
            }
        }
    }
}
