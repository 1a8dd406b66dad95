using System.Collections.Generic;
using System.Linq;

namespace Fenvato.Smartpoint.Plugins.FocalpointShopping
{
    /// <summary>
    /// A minimal doubly linked node used to build the leg-by-leg group chain during combination.
    /// </summary>
    internal class LinkedListNode
    {
        internal LinkedListNode(FlightGroup flightGroup)
        {
            this.Group = flightGroup;
            this.Prev = null;
            this.Next = null;
        }

        public FlightGroup Group { get; set; }

        public LinkedListNode Prev { get; set; }

        public LinkedListNode Next { get; set; }

        public void SetPrev(LinkedListNode node)
        {
            this.Prev = node;
        }

        public void SetNext(LinkedListNode node)
        {
            this.Next = node;
        }

        public void InsertAfter(LinkedListNode newNode)
        {
            // Inserting a node after itself is ignored, since it would make the node link to
            // itself.
            if (this == newNode)
            {
                return;
            }

            newNode.SetPrev(this);
            if (this.Next != null)
            {
                newNode.SetNext(this.Next);
                this.Next.SetPrev(newNode);
            }

            this.SetNext(newNode);
        }

        /// <summary>
        /// Joins the neighbours together and clears both links, so the removed node can be inserted
        /// again later.
        /// </summary>
        public void Remove()
        {
            //// Decouple this node from the structure
            if (this.Prev != null)
            {
                this.Prev.SetNext(this.Next);
            }

            if (this.Next != null)
            {
                this.Next.SetPrev(this.Prev);
            }

            this.SetPrev(null);
            this.SetNext(null);
        }

        /// <summary>
        /// Returns every group in the chain from the head to the tail, wherever this node sits in
        /// it.
        /// </summary>
        public List<FlightGroup> GetListOfFlightGroups()
        {
            //// Find the head of this sequence
            //// Should this node be the head then we're ok, otherwise navigate backwards to the head.
            LinkedListNode head = this;
            while (head.Prev != null)
            {
                head = head.Prev;
            }

            //// Create a new list which will be the return value and contain each 
            //// node's addon value
            List<FlightGroup> setList = new List<FlightGroup>();
            setList.Add(head.Group);

            //// Move to following nodes until this one is reached
            while (head.Next != null)
            {
                head = head.Next;
                setList.Add(head.Group);
            }

            return setList;
        }
    }
}
