// Stand-in for XNA's VideoPlayer, which MonoGame DesktopGL declares but does not implement (its constructor
// throws): it "plays" a placeholder Video for the video's duration in real time and shows a black frame of the
// video's size. It takes the place of MonoGame's type (CS0436).
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    public sealed class VideoPlayer
    {
        readonly Stopwatch clock = Stopwatch.StartNew();
        Video video;
        MediaState state = MediaState.Stopped;
        TimeSpan startedAt;
        TimeSpan position;

        public MediaState State
        {
            get
            {
                Advance();
                return state;
            }
        }

        public TimeSpan PlayPosition
        {
            get
            {
                Advance();
                return position;
            }
        }

        public void Play(Video video)
        {
            this.video = video;
            startedAt = clock.Elapsed;
            position = TimeSpan.Zero;
            state = MediaState.Playing;
        }

        public void Pause()
        {
            Advance();
            if (state == MediaState.Playing) state = MediaState.Paused;
        }

        public void Resume()
        {
            if (state != MediaState.Paused) return;
            startedAt = clock.Elapsed - position;
            state = MediaState.Playing;
        }

        // A black frame of the current video's size.
        public Texture2D GetTexture()
        {
            if (video.frame == null)
            {
                Color[] black = new Color[video.Width * video.Height];
                Array.Fill(black, Color.Black);
                video.frame = new Texture2D(video.graphicsDevice, video.Width, video.Height);
                video.frame.SetData(black);
            }
            return video.frame;
        }

        // Moves the position on with real time; the video stops at its end.
        void Advance()
        {
            if (state != MediaState.Playing) return;
            position = clock.Elapsed - startedAt;
            if (position < video.Duration) return;
            position = TimeSpan.Zero;
            state = MediaState.Stopped;
        }
    }
}
