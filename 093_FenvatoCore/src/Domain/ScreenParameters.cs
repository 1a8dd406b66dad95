namespace Fenvato.Core.Domain
{
    /// <summary>
    /// The desktop size in physical pixels and the display scale of a window (1.0 is 100 %).
    /// </summary>
    public class ScreenParameters
    {
        public ScreenParameters(int width, int height, double scale)
        {
            Width = width;
            Height = height;
            Scale = scale;
        }

        public int Width { get; }

        public int Height { get; }

        public double Scale { get; }

        public override string ToString()
        {
            return $"{Width}x{Height}, scale {Scale}";
        }
    }
}
