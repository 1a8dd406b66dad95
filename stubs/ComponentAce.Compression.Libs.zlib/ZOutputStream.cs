// Stand-in for ComponentAce.Compression.Libs.zlib.ZOutputStream (zlib.net), which no registry
// here serves. Only what the product calls; the zlib work is done by SharpZipLib.
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip.Compression;

namespace ComponentAce.Compression.Libs.zlib
{
    /// <summary>
    /// A write-only stream over <c>out</c>: given a compression level it deflates what is written
    /// into zlib format; without one it inflates zlib data written to it.
    /// </summary>
    public class ZOutputStream : Stream
    {
        private readonly Stream output;
        private readonly Deflater deflater;
        private readonly Inflater inflater;
        private readonly byte[] buffer = new byte[4096];
        private bool finished;

        public ZOutputStream(Stream out_Renamed)
        {
            output = out_Renamed;
            inflater = new Inflater();
        }

        public ZOutputStream(Stream out_Renamed, int level)
        {
            output = out_Renamed;
            deflater = new Deflater(level);
        }

        public override bool CanRead => false;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

        public override void Write(byte[] b1, int off, int len)
        {
            if (len == 0) return;
            if (deflater != null)
            {
                deflater.SetInput(b1, off, len);
                while (!deflater.IsNeedingInput)
                {
                    int n = deflater.Deflate(buffer);
                    if (n <= 0) break;
                    output.Write(buffer, 0, n);
                }
            }
            else
            {
                inflater.SetInput(b1, off, len);
                int n;
                while ((n = inflater.Inflate(buffer)) > 0)
                    output.Write(buffer, 0, n);
            }
        }

        /// <summary>Writes what is left of the compressed data and the zlib trailer.</summary>
        public virtual void finish()
        {
            if (finished) return;
            finished = true;
            if (deflater != null)
            {
                deflater.Finish();
                while (!deflater.IsFinished)
                {
                    int n = deflater.Deflate(buffer);
                    if (n <= 0) break;
                    output.Write(buffer, 0, n);
                }
            }
            output.Flush();
        }

        public override void Flush() => output.Flush();

        public override void Close()
        {
            finish();
            output.Close();
            base.Close();
        }

        public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
    }
}
