/*
 * Finds case-insensitive occurrences of a text pattern inside WPF flow content and colours them.
 * GetAllMatchingInParagraph walks the Run and TextBlock elements that GetChildren yields. For each
 * element whose text contains the pattern, it passes that element's content pointers through
 * CollectMatches to GetAllMatching, which returns one TextRange per occurrence. HighLightText
 * turns a single range into a foreground TextEffect on the element that holds it.
 * ClearTextDecorations removes such effects by giving every yielded Run an empty effect
 * collection. GetNextMatching is the single-result counterpart of GetAllMatching.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows;
using System.Windows.Media;

namespace Fenvato.Smartpoint.Helpers.FindPNRViewerControl
{
    public class FlowDocumentExtension
    {
        public FlowDocumentExtension()
        {
        }

        /// <summary>
        /// Method that cleans all the decoration from the text in a flow document
        /// </summary>
        /// <param name="document">The document that contains the decorated text</param>
        public static void ClearTextDecorations(DependencyObject document)
        {
            foreach (Run run in document.GetChildren<Run>(true))
            {
                // Replacing the collection drops every effect on the run at once, including
                // effects enabled through HighLightText.
                run.TextEffects = new TextEffectCollection();
            }
        }

        public static List<TextRange> GetAllMatchingInParagraph(DependencyObject document, string pattern, bool notIgnoreConnectedChars)
        {
            List<TextRange> list = new List<TextRange>();
            foreach (Run run in document.GetChildren<Run>(true))
            {
                // The IndexOf pre-check skips elements whose text cannot contain a match, so the
                // pointer walk only runs where the pattern is present.
                if (!(run.Text.IndexOf(pattern, StringComparison.InvariantCultureIgnoreCase) < 0))
                {
                    CollectMatches(pattern, notIgnoreConnectedChars, run.ContentStart, run.ContentEnd, list);
                }
            }

            foreach (TextBlock block in document.GetChildren<TextBlock>(true))
            {
                if (!(block.Text.IndexOf(pattern, StringComparison.InvariantCultureIgnoreCase) < 0))
                {
                    CollectMatches(pattern, notIgnoreConnectedChars, block.ContentStart, block.ContentEnd, list);
                }
            }
            //If the document itself is a text block, find directly in itself
            TextBlock textBlockDocument = document as TextBlock;
            if (textBlockDocument != null)
            {
                CollectMatches(pattern, notIgnoreConnectedChars, textBlockDocument.ContentStart, textBlockDocument.ContentEnd, list);
            }
            return list;
        }

        private static void CollectMatches(string pattern, bool notIgnoreConnectedChars, TextPointer contentStart, TextPointer contentEnd, List<TextRange> list)
        {
            // A null list, null or empty pattern, or a null pointer makes this a no-op; otherwise
            // the matches are appended to the caller's list.
            if (list == null || String.IsNullOrEmpty(pattern) || contentStart == null || contentEnd == null)
            {
                return;
            }
            var range = GetAllMatching(contentStart, contentEnd, pattern, notIgnoreConnectedChars);
            if (range != null && range.Any())
            {
                list.AddRange(range);
            }
        }

        public static TextRange GetNextMatching(TextPointer currentPointer, TextPointer endPointer, string pattern, bool notIgnoreConnectedChars)
        {
            TextPointer textPointer = null;
            if (pattern != null)
            {
                int patternLength = pattern.Length;
                // Walks context positions forward until endPointer. Only positions followed by
                // text are searched, and each search covers only the text up to the next element
                // edge, so an occurrence split across two runs is not found.
                while (currentPointer != null && currentPointer.CompareTo(endPointer) < 0)
                {
                    if (currentPointer.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.Text)
                    {
                        int index = currentPointer.GetTextInRun(LogicalDirection.Forward).IndexOf(pattern, StringComparison.InvariantCultureIgnoreCase);

                        if (index >= 0)
                        {
                            // The index in the run's text equals the symbol offset from
                            // currentPointer, because that stretch of text holds no element edges.
                            textPointer = currentPointer.GetPositionAtOffset(index);
                            break;
                        }
                    }
                    currentPointer = currentPointer.GetNextContextPosition(LogicalDirection.Forward);
                }
                if (textPointer == null)
                {
                    return null;
                }
                // The end lies patternLength symbols after the start; for example, "pnr" found at
                // index 4 gives a range over offsets 4 to 7 of that run.
                TextPointer end = textPointer.GetPositionAtOffset(patternLength, LogicalDirection.Forward);
                return new TextRange(textPointer, end);
            }
            // A null pattern returns null, the same result as no match.
            return null;
        }

        public static List<TextRange> GetAllMatching(TextPointer currentPointer, TextPointer endPointer, string pattern, bool notIgnoreConnectedChars)
        {
            List<TextRange> list = new List<TextRange>();
            if (pattern != null)
            {
                int patternLength = pattern.Length;
                while (currentPointer != null && currentPointer.CompareTo(endPointer) < 0)
                {
                    if (currentPointer.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.Text)
                    {
                        string runText = currentPointer.GetTextInRun(LogicalDirection.Forward);
                        string runTextAux = runText;
                        
                        // The search is ordinal and case-insensitive under the invariant culture,
                        // so "abc" matches "ABC".
                        int index = runTextAux.IndexOf(pattern, StringComparison.InvariantCultureIgnoreCase);
                        int previousLenght = 0;
                        // The patternLength guard matters because IndexOf with an empty pattern
                        // returns 0 every time, so the loop would never end.
                        while (index >= 0 && patternLength > 0)
                        {
                            TextPointer textPointer = currentPointer.GetPositionAtOffset(previousLenght + index);
                            if (textPointer != null)
                            {
                                TextPointer tp = textPointer.GetPositionAtOffset(patternLength, LogicalDirection.Forward);
                                list.Add(new TextRange(textPointer, tp));
                            }
                            int startIndex = index + patternLength;
                            int length = runTextAux.Length - startIndex;
                            
                            // Each pass cuts the run text after the last match, and previousLenght
                            // records how much was cut. Example with run text "abcab" and pattern
                            // "ab": the first match is at index 0, so the rest is "cab". The next
                            // match is at index 1 with previousLenght 2, giving run offset 3. Then
                            // the rest is empty and the loop stops.
                            runTextAux = runTextAux.Substring(startIndex, length);
                            index = runTextAux.IndexOf(pattern, StringComparison.InvariantCultureIgnoreCase);
                            previousLenght = runText.Length - runTextAux.Length;
                        }
                    }
                    currentPointer = currentPointer.GetNextContextPosition(LogicalDirection.Forward);
                }
                return list;
            }
            // A null pattern yields null rather than an empty list, which is why CollectMatches
            // tests the result for null.
            return null;
        }

        public static TextEffect HighLightText(TextRange range, Brush brush)
        {
            // The effect is created even when range is null, and is then returned without being
            // applied.
            TextEffect textEffect = new TextEffect() { Foreground = brush };
            if (range != null && range.Start != null)
            {
                // PositionStart is measured from the content start of the Inline or Block that
                // holds the range start. GetOffsetToPosition back to that start is negative, so
                // Math.Abs turns it into a forward count. A match at offset 4 of length 3 gives
                // PositionStart 4 and PositionCount 3. If the parent is neither kind, both stay at
                // their defaults.
                Inline inline = range.Start.Parent as Inline;
                Block block = range.Start.Parent as Block;
                if (inline != null)
                {
                    textEffect.PositionStart = Math.Abs(range.Start.GetOffsetToPosition(inline.ContentStart));
                    textEffect.PositionCount = Math.Abs(range.End.GetOffsetToPosition(range.Start));
                }
                else if (block != null)
                {
                    textEffect.PositionStart = Math.Abs(range.Start.GetOffsetToPosition(block.ContentStart));
                    textEffect.PositionCount = Math.Abs(range.End.GetOffsetToPosition(range.Start));
                }
                // The resolver splits the effect across the elements the range covers, and each
                // target is enabled so the colour appears.
                TextEffectTarget[] resolve = TextEffectResolver.Resolve(range.Start, range.End, textEffect);
                foreach (TextEffectTarget t in resolve)
                {
                    t.Enable();
                }
            }
            return textEffect;
        }
    }
}
