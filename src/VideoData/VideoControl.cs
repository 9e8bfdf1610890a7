using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Bureau.VideoData
{
    /// <summary>
    /// Plays the story and menu videos on the shared VideoPlayer and draws the frame full screen,
    /// behind everything else. A finished video stays on screen at its last drawn frame until the
    /// next one starts.
    /// </summary>
    public class VideoControl
    {
        public enum VideoStatus
        {
            Stopped,
            Playing,
            Paused
        }

        /// <summary>
        /// The game's one VideoPlayer, set by Game1 (also used by the start menu and navigation).
        /// </summary>
        public VideoPlayer videoPlayer;

        private Video pendingVideo;
        private Texture2D lastFrame;

        /// <summary>
        /// Stopped only when no video is waiting to start and the player is stopped.
        /// </summary>
        public VideoStatus currentVideoStatus
        {
            get
            {
                if (pendingVideo != null)
                    return VideoStatus.Playing;
                if (videoPlayer.State == MediaState.Playing)
                    return VideoStatus.Playing;
                if (videoPlayer.State == MediaState.Paused)
                    return VideoStatus.Paused;
                return VideoStatus.Stopped;
            }
        }

        /// <summary>
        /// The video starts on the next update call, in place of whatever plays.
        /// </summary>
        public void addPendingVideo(Video video, string name)
        {
            pendingVideo = video;
        }

        /// <summary>
        /// Starts the pending video, then pauses or resumes the player with the game.
        /// </summary>
        public void update(bool paused)
        {
            if (pendingVideo != null)
            {
                videoPlayer.Play(pendingVideo);
                pendingVideo = null;
            }
            if (paused && videoPlayer.State == MediaState.Playing)
                videoPlayer.Pause();
            else if (!paused && videoPlayer.State == MediaState.Paused)
                videoPlayer.Resume();
        }

        /// <summary>
        /// Depth 0, so in Game1's FrontToBack batch it lies under the save icon (0.99) and the text.
        /// </summary>
        public void draw(SpriteBatch spriteBatch)
        {
            if (videoPlayer.State != MediaState.Stopped)
                lastFrame = videoPlayer.GetTexture();
            if (lastFrame != null)
                spriteBatch.Draw(lastFrame, new Rectangle(0, 0, 1280, 720), null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0f);
        }
    }
}
