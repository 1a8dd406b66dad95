namespace Fenvato.GDAudit.Listener.Hepers
{
    /// <summary>
    /// Reaches the terminal emulator's partitions through its partition manager.
    /// </summary>
    public static class ViewpointInterfaces
    {
        /// <summary>
        /// The partition shown to the agent; its helper holds null when none is shown.
        /// </summary>
        public static ComHelper<Viewpoint.IPartition> GetVisiblePartition()
        {
            using (var manager = new ComHelper<Viewpoint.PartitionManager>(new Viewpoint.PartitionManager()))
            {
                for (int index = 0; index < manager.Instance.Count; index++)
                {
                    var partition = manager.Instance[index];
                    if (partition.Visible)
                    {
                        return new ComHelper<Viewpoint.IPartition>(partition);
                    }

                    WindowsInteropHelper.ReleaseComObjects(true, partition);
                }

                return new ComHelper<Viewpoint.IPartition>((Viewpoint.IPartition)null);
            }
        }

        /// <summary>
        /// The partition of the given terminal window (its index in the partition manager).
        /// </summary>
        public static ComHelper<Viewpoint.IPartition> GetPartition(int windowId)
        {
            using (var manager = new ComHelper<Viewpoint.PartitionManager>(new Viewpoint.PartitionManager()))
            {
                return new ComHelper<Viewpoint.IPartition>(manager.Instance[windowId]);
            }
        }
    }
}
