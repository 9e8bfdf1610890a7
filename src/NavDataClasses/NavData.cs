using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Bureau.NavDataClasses
{
    public class NavData
    {
        public enum sceneTypeEnum { shootFirst, Navigate, shootOnly, videoTrapKill };
        public sceneTypeEnum sceneType = sceneTypeEnum.Navigate;
        
        /// <summary>
        /// Defaults to 0, so an unset scene id matches scene 0.
        /// </summary>
        public int sceneId = 0;
        public int sceneDisplayId = -1;  //used for killMale that is id shareds
        
            
        /// <summary>
        /// Each entry is one clickable spot in the scene; an empty list leaves the scene with
        /// nothing to click.
        /// </summary>
        public List<coordinates> coords = new List<coordinates> ();
        
        public string defaultWalkSound = "WalkHeelRandom";

        public string investigateVariable = ""; //stair
        public string investigateVoice = "";
        public int investigateId = -1;
        public bool investigateFound = false;
            
        public bool isPlayVideo = false;
        public string voiceOver = ""; //used right now only after intro cutscene

        public bool isDust = false;

        public enum displayIconTypeEnum { up, down, left, right, mag, none, exit };

        public class coordinates
        {
            public Vector2 xy = Vector2.Zero;
            public Vector2 xy2 = Vector2.Zero; //this is designed for the cupboard crawlpsort. this pixel location changes the scren to the first room by repositioning it.
            /// <summary>
            /// -1 by default, so a spot only leads somewhere once a target id is set.
            /// </summary>
            public int gotoId = -1;
            /// <summary>
            /// Defaults to none, so a spot shows no icon unless a type is given.
            /// </summary>
            public displayIconTypeEnum displayType = displayIconTypeEnum.none;
        }
    }
}
