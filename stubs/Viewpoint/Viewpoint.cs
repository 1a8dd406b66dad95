// Stand-in for the terminal emulator's partition objects (Interop.Viewpoint: PartitionManager,
// IPartition, IScreenBuffer), which no registry here serves. The emulator itself does not run
// here: the partitions and their screens are kept in this process, shared by every
// PartitionManager as the emulator's own objects are, so that entries made and text written can
// be read back. No host answers an entry.
using System;
using System.Collections.Generic;

namespace Viewpoint
{
    /// <summary>The screen of a partition.</summary>
    public interface IScreenBuffer
    {
        /// <summary>Sends an entry to the host, as if typed on the screen.</summary>
        void MakeEntry(string entry);

        /// <summary>Unlocks the keyboard of the screen.</summary>
        void ResetKeyboard();

        /// <summary>Clears the screen.</summary>
        void Clear();

        /// <summary>Writes text on the screen without sending it; "\r" starts a new line.</summary>
        void Write(string text);
    }

    /// <summary>A terminal partition (window) of the emulator.</summary>
    public interface IPartition
    {
        IScreenBuffer screenBuffer { get; }

        /// <summary>True for the partition shown to the agent.</summary>
        bool Visible { get; }

        /// <summary>Shows this partition to the agent.</summary>
        void Activate();
    }

    /// <summary>The emulator's partitions, by index; the first one is shown at start.</summary>
    public class PartitionManager
    {
        private static readonly List<Partition> Partitions = new List<Partition> { new Partition { IsVisible = true } };

        public int Count
        {
            get { lock (Partitions) { return Partitions.Count; } }
        }

        /// <summary>A partition not opened yet is opened, hidden, when first asked for.</summary>
        public IPartition this[int index]
        {
            get
            {
                if (index < 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(index));
                }

                lock (Partitions)
                {
                    while (Partitions.Count <= index)
                    {
                        Partitions.Add(new Partition());
                    }

                    return Partitions[index];
                }
            }
        }

        private class Partition : IPartition
        {
            private readonly ScreenBuffer screen = new ScreenBuffer();

            internal bool IsVisible;

            public IScreenBuffer screenBuffer => screen;

            public bool Visible
            {
                get { lock (Partitions) { return IsVisible; } }
            }

            public void Activate()
            {
                lock (Partitions)
                {
                    Partitions.ForEach(p => p.IsVisible = false);
                    IsVisible = true;
                }
            }
        }
    }

    /// <summary>
    /// A screen kept as its lines of text. An entry is shown on a new line.
    /// </summary>
    public class ScreenBuffer : IScreenBuffer
    {
        private readonly List<string> lines = new List<string>();

        /// <summary>The screen's lines joined by "\r".</summary>
        public string Text
        {
            get { lock (lines) { return string.Join("\r", lines); } }
        }

        public void MakeEntry(string entry)
        {
            lock (lines)
            {
                lines.Add(">" + entry);
            }
        }

        public void ResetKeyboard()
        {
        }

        public void Clear()
        {
            lock (lines)
            {
                lines.Clear();
            }
        }

        public void Write(string text)
        {
            lock (lines)
            {
                lines.AddRange((text ?? string.Empty).Split('\r'));
            }
        }
    }
}
