// Stand-in for XNA's Video, which MonoGame DesktopGL declares but does not implement: a placeholder video that
// has only a size and a duration, loaded by Content.Load<Video> from a placeholder .xnb through its own reader
// (payload: Int32 width, Int32 height, Int32 duration in ms). It takes the place of MonoGame's type (CS0436).
using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    public sealed class Video
    {
        internal readonly GraphicsDevice graphicsDevice;
        internal Texture2D frame;

        internal Video(GraphicsDevice graphicsDevice, int width, int height, TimeSpan duration)
        {
            this.graphicsDevice = graphicsDevice;
            Width = width;
            Height = height;
            Duration = duration;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public TimeSpan Duration { get; private set; }
    }

    public class PlaceholderVideoReader : ContentTypeReader<Video>
    {
        protected override Video Read(ContentReader input, Video existingInstance)
        {
            IGraphicsDeviceService graphics = (IGraphicsDeviceService)input.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService));
            int width = input.ReadInt32();
            int height = input.ReadInt32();
            return new Video(graphics.GraphicsDevice, width, height, TimeSpan.FromMilliseconds(input.ReadInt32()));
        }
    }
}
