
/*
 * Counts hotel-loading tasks in flight under one lock, so IsLoading reports true while any
 * increment still lacks its matching decrement.
 */
namespace Fenvato.DataServices.NewSearchBookService.Search
{
    public class SearchTasksState
    {
        /// <summary>
        /// Every read and write of loadHotelsCounter locks on this object.
        /// </summary>
        private object sync = new object();
        private int loadHotelsCounter;

        public bool IsLoading
        {
            get
            {
                lock (sync)
                {
                    return loadHotelsCounter > 0;
                }
            }
        }

        public void IncrementLoadHotelTaskCounter()
        {
            lock (sync)
            {
                loadHotelsCounter++;
            }
        }

        public void DecrementLoadHotelTaskCounter()
        {
            lock (sync)
            {
                // A decrement at zero is ignored, so the count never goes negative.
                if (loadHotelsCounter == 0)
                    return;

                loadHotelsCounter--;
            }
        }
    }
}
