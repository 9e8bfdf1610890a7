/*
 * Holds DisplayData, the per-sprite record that the navigation component draws and animates, plus
 * DisplayVoice. Draw reads textureName, baseImageName and currentFrame to look up the source
 * rectangle, then passes position, myColor, rotation, origin, scale and depth to SpriteBatch.
 * updateAnimationCounters steps currentFrame toward endFrame and hides spent sparks. Beyond
 * isVideoKilled and setShootingGame, the fields are plain public values with no logic here.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Bureau
{
    public class DisplayData
    {
        public bool endVideo = false;
        public bool moveIcons = false;
        public bool viewingFound = false;
        /// <summary>
        /// Makes updateAnimationCounters step currentFrame down instead of up, so the animation
        /// plays backwards to a lower endFrame.
        /// </summary>
        public bool animationFlipped = false;
        public bool academia = false;
        public bool interactive = false;
        public string cref;
        public string status;
        /// <summary>
        /// counter is how many updates the muzzle flash stays up, and currentCounter counts those
        /// updates from 0.
        /// </summary>
        public int counter = 0;
        public int startCounter = 0;
        public int currentCounter = 0;
        public string myVideoFadeOut;
        public string mySFXFadeOut;
        public string myMusicFadeOut;
        public string myVoiceFadeOut;
        public Data.RefDumpClass.VideoData myVideoData;
        public DisplayVoice myDisplayVoice;

        public int scenceNum = -1;
        public int videoNum = -1;
        public int clipNum = 0;
        public string menuText;
        public string displayText;
        public int nextScene = -1;
        public int nextVideo = -1;
        public int nextClip = 0;
        public string kendallLinehHeadA = "";
        public string kendallLinehBodyA = "";
        public string kendallLinehHeadB = "";
        public string kendallLinehBodyB = "";
        public string kendallLinehHeadC = "";
        public string kendallLinehBodyC = "";
        //1-room 2-basement 3-all
        public int hideKendallPanels = -1;
        public int playClip = -1;
        public int death = -1;
        public int showNavExit = -1;
        public void setShootingGame(int hits, int head, string file)
        {
            bulletHits = hits;
            headShots = head;
            shootFile = file;
        }
        public int bulletHits = 0;
        public int headShots = 0;
        public string shootFile;
        public int getClicked = -1;
        public string pathColor="";
        /// <summary>
        /// Matches a kill request against this scene, video and clip. An en of -1 means no request
        /// and returns 0. A matching scene returns 1 when vn is -1. A matching video returns 1 when
        /// cn is -1 or equals clipNum. Anything else returns -1. For example, with scene 3, video 2
        /// and clip 0, (3,2,-1) gives 1 and (3,5,0) gives -1.
        /// </summary>
        public int isVideoKilled(int en, int vn, int cn)
        {
            if (en == -1)
                return 0;
            if (en == scenceNum)
            {
                if (vn == -1)
                {
                    return 1;
                }
                if (vn == videoNum)
                {
                    if (cn == -1)
                    {
                        return 1;
                    }
                    if (cn == clipNum)
                    {
                        return 1;
                    }
                }
            }
            return -1;
        }

        public Color myColor = Color.White;
        public float scale = 1;
        public float rotation = 0;
        public SpriteEffects spriteEffect = SpriteEffects.None;

        public int objectId;
        /// <summary>
        /// The scan screen turns and scales only the Animate sprites of a bubble.
        /// </summary>
        public enum ObjectTypeEnum { Static, Animate }
        public ObjectTypeEnum objectType = ObjectTypeEnum.Static;
        /// <summary>
        /// Row number of an interview-select bar.
        /// </summary>
        public int examId;
        public string baseImageName;
        /// <summary>
        /// Frame stepping stops once currentFrame equals endFrame; static sprites use 0 for both.
        /// </summary>
        public int currentFrame = -1;
        public int endFrame = -1;
        public Vector2 origin;
        public string _textureName;
        public string textureName
        {
            get { return _textureName; }
            set { _textureName = value; }
        }
        public Vector2 position;
        public float depth;

        public bool isDisplayed = false;

    }

    public class DisplayVoice
    {
        public int status = -1;
        public string _idList;
        public int _delay;
    }
}
