/*
 * Extension methods on WPF TextPointer that measure and step through text while ignoring element
 * tags. GetOffsetContentToPosition counts only text symbols between two pointers and gives the
 * result the sign of the direction. IsParagraphStart and IsParagraphEnd test whether a pointer
 * sits one tag inside a paragraph's content boundary. GetNextContentPosition walks forward within
 * the current paragraph to the next text.
 */
using System;
using System.Windows.Documents;

namespace Fenvato.Controls.Controls.Terminal
{
    internal static class TextPointerExtentions
    {
        #region Methods

        internal static int GetOffsetContentToPosition(this TextPointer position, TextPointer endPosition)
        {
            if (position == null) throw new ArgumentNullException("position");
            if (endPosition == null) throw new ArgumentNullException("endPosition");
            // The raw offset counts tags as well as characters; only its sign is used, to choose
            // the direction of the walk.
            var itemsCount = position.GetOffsetToPosition(endPosition);
            var direction = LogicalDirection.Forward;
            switch (Math.Sign(itemsCount))
            {
                case -1:
                    direction = LogicalDirection.Backward;
                    break;
                case 0:
                    return 0;
                case 1:
                    direction = LogicalDirection.Forward;
                    break;
            }

            var current = position;
            var retVal = 0;

            // Only steps that face a text symbol are counted. From before "<Run>ab" to just after
            // 'b', the raw offset is 3 but the result is 2.
            do
            {
                if (current.GetPointerContext(direction) == TextPointerContext.Text)
                {
                    retVal += direction == LogicalDirection.Forward ? 1 : -1;
                }

                current = current.GetPositionAtOffset(direction == LogicalDirection.Forward ? 1 : -1);
            } while (current?.CompareTo(endPosition) != 0);

            return retVal;
        }

        internal static bool IsParagraphEnd(this TextPointer position)
        {
            // True only when the next symbol is a closing tag and stepping over it lands exactly
            // on the paragraph's ContentEnd, for example at the end of the text in the paragraph's
            // last Run.
            var isContext = position.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.ElementEnd;
            var paragraphContextEndPosition = position.Paragraph?.ContentEnd;
            var isPositionAfter = paragraphContextEndPosition != null &&
                                  position.GetPositionAtOffset(1)?.CompareTo(paragraphContextEndPosition) == 0;
            return isContext && isPositionAfter;
        }

        internal static bool IsParagraphStart(this TextPointer position)
        {
            // True only when the previous symbol is an opening tag and stepping back lands on
            // ContentStart, for example at the start of the text in the first Run.
            var isContext = position.GetPointerContext(LogicalDirection.Backward) == TextPointerContext.ElementStart;
            var paragraphContextStartPosition = position.Paragraph?.ContentStart;
            var isPositionBefore = paragraphContextStartPosition != null &&
                                  position.GetPositionAtOffset(-1)?.CompareTo(paragraphContextStartPosition) == 0;
            return isContext && isPositionBefore;
        }

        internal static TextPointer GetNextContentPosition(this TextPointer position)
        {
            if (position == null) throw new ArgumentNullException("position");

            var next = position;
            // Outside a paragraph, the loop is skipped and the original position is returned.
            var paragraphContextEnd = position.Paragraph?.ContentEnd;

            // Move forward until text content or the paragraph end is reached.
            while (paragraphContextEnd != null)
            {
                // Reaching ContentEnd stops the walk and returns it, and a null context returns
                // null.
                next = next?.GetPositionAtOffset(1);
                if (next?.CompareTo(paragraphContextEnd) == 0) break;

                var context = next?.GetPointerContext(LogicalDirection.Forward);
                if (context == null) return null;

                // Requires text ahead and a non-empty range from the start. For example, starting
                // before 'a' in "ab", the result is the position before 'b'.
                if (context == TextPointerContext.Text
                    && !string.IsNullOrEmpty(new TextRange(position, next).Text)) break;
            }
            return next;
        }
    }
    #endregion Methods
}
