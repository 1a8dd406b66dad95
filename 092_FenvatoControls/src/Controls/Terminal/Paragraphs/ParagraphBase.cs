/*
 * Base paragraph for every terminal line: each one starts with a prompt run, and its methods
 * rewrite the inline collection so the caret can sit anywhere on screen. PadRightToPosition and
 * AdjustLineBreaks add runs of spaces, and line breaks, so that empty screen area becomes real
 * text positions. TrimRight strips that padding from the end again. Backup saves the paragraph as
 * XAML and Restore swaps the current inlines for the saved ones, so Restore does nothing until
 * Backup has run.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;

namespace Fenvato.Controls.Controls.Terminal.Paragraphs
{
    public class ParagraphBase : Paragraph
    {
        internal const string Prompt = ">";

        /// <summary>
        /// Shared zero margin so stacked paragraphs touch like terminal lines, with no gap between
        /// them.
        /// </summary>
        private static readonly Thickness ZeroThickness = new Thickness(0);

        /// <summary>
        /// XAML snapshot written by Backup; while it is null or empty, Restore returns without
        /// changing anything.
        /// </summary>
        private string backup;

        public ParagraphBase()
        {
            Margin = ZeroThickness;
        }

        /// <summary>
        /// The prompt run always comes first; the optional inline, when given, follows it.
        /// </summary>
        internal ParagraphBase(Inline inline = null) : this()
        {
            this.Inlines.Add(new Run(Prompt));
            if (inline != null)
            {
                this.Inlines.Add(inline);
            }
        }

        /// <summary>
        /// Null or empty text gives a paragraph holding only the prompt.
        /// </summary>
        internal ParagraphBase(string text) : this(!string.IsNullOrEmpty(text) ? new Run(text) : null)
        {
        }

        /// <summary>
        /// Whitespace, including padding spaces, does not count as content: "&gt;   " trims to
        /// "&gt;", whose length 1 is not above the prompt's 1, so it is empty, while "&gt; A"
        /// (length 3) is not.
        /// </summary>
        internal bool IsEmpty => new TextRange(this.ContentStart, this.ContentEnd).Text.Trim().Length <= Prompt.Length;

        internal void ReplaceContent(string newText)
        {
            // Inlines are removed from the end until none are left, and then the prompt and the
            // new text are rebuilt in that order.
            while (this.Inlines.Count > 0)
            {
                this.Inlines.Remove(this.Inlines.LastInline);
            }

            this.Inlines.Add(new Run(Prompt));
            this.Inlines.Add(new Run(newText));
        }

        /// <summary>
        /// Walks the inlines from the end. It drops line breaks and whitespace-only or empty runs.
        /// It trims trailing whitespace from the first run that has visible text and stops there,
        /// and it also stops at any inline that is not a Run. The snapshot taken by ToArray lets it
        /// remove items while it loops.
        /// </summary>
        internal virtual void TrimRight()
        {
            foreach (var inline in this.Inlines.Reverse().ToArray())
            {
                if (inline is LineBreak)
                {
                    this.Inlines.Remove(inline);
                    continue;
                }

                var run = inline as Run;

                if (run == null)
                {
                    break;
                }

                if (!string.IsNullOrWhiteSpace(run.Text))
                {
                    run.Text = run.Text?.TrimEnd();
                    break;
                }

                this.Inlines.Remove(inline);
            }
        }

        internal virtual void PadRightToPosition(
            Point position,
            TextPointer closestTextPosition,
            double widthOfSpace,
            double heightOfLine,
            double actualWidth)
        {
            var insertionContentEndPointer = this.ContentEnd.GetInsertionPosition(LogicalDirection.Backward);

            // Padding is only added when the hit-tested position lies at the paragraph's end or at
            // most one symbol before it; clicks inside existing text leave the paragraph as it is.
            if (closestTextPosition.GetOffsetToPosition(insertionContentEndPointer) > 1)
            {
                return;
            }

            var contentEndRect = this.ContentEnd.GetCharacterRect(LogicalDirection.Forward);
            var endOfParagraph = contentEndRect.Location;

            var deltaY = System.Math.Abs(position.Y - endOfParagraph.Y);
            var deltaX = position.X - endOfParagraph.X;

            // Whole lines between the paragraph end and the target. With heightOfLine 16 and
            // deltaY 40, stepDown is 2: the rest of the current line is padded, then one
            // full-width line, then the last line up to position.X.
            var stepDown = (int)System.Math.Floor(deltaY / heightOfLine);
            if (stepDown > 0)
            {
                // The first and last padded lines are written separately, so full-width lines
                // number stepDown minus 1, never below zero.
                var stepCount = stepDown >= 1 ? stepDown - 1 : 0;

                // Spaces that fill the current line from its end to the control width; for
                // example, with actualWidth 400, end X 80 and widthOfSpace 8, (400-80)/8 gives 40
                // spaces.
                var leftFloor = (int)System.Math.Floor((actualWidth - endOfParagraph.X) / widthOfSpace);
                this.Inlines.Add(GetPadRightRun(leftFloor));
                this.Inlines.Add(new LineBreak());

                for (var i = 0; i < stepCount; i++)
                {
                    var fullLeftFloor = (int)System.Math.Floor(actualWidth / widthOfSpace);
                    this.Inlines.Add(GetPadRightRun(fullLeftFloor));
                    this.Inlines.Add(new LineBreak());
                }

                // On the last line the count is measured from the left edge, because the preceding
                // LineBreak starts it at X 0.
                var lastLineFloor = (int)System.Math.Floor(position.X / widthOfSpace);
                this.Inlines.Add(GetPadRightRun(lastLineFloor));

                return;
            }

            // Same line: the horizontal gap is rounded to whole spaces, so deltaX 21 with space
            // width 8 gives 2.625, which rounds to 3; a gap at or left of the end adds nothing.
            var countSpaces = (int)System.Math.Round(deltaX / widthOfSpace);
            if (countSpaces > 0)
            {
                this.Inlines.Add(GetPadRightRun(countSpaces));
            }
        }

        /// <summary>
        /// For each hard line break, it compares the break's X position with the control width. If
        /// the break falls short of the width, it inserts single-space runs before it. If the break
        /// lies past the width, it takes trailing spaces off the runs before it, one space at a
        /// time. Trimming stops at a run whose text ends in a non-space, at a line break, at a
        /// non-Run inline or at the paragraph start. An infinite X means no layout is available,
        /// and then the walk ends.
        /// </summary>
        internal virtual void AdjustLineBreaks(double actualWidth, double widthOfSpace)
        {
            foreach (var inline in this.Inlines.ToArray())
            {
                if (inline is LineBreak)
                {
                    var lineBreakEndLocation = inline.ElementStart.GetCharacterRect(LogicalDirection.Forward).Location;

                    if (double.IsInfinity(lineBreakEndLocation.X))
                    {
                        break;
                    }

                    var deltaX = actualWidth - lineBreakEndLocation.X;

                    if (deltaX > 0)
                    {
                        // Each pass adds one space and takes off one space width: with actualWidth
                        // 400, break X 380 and space width 8, deltaX runs 20, 12, 4, -4, so three
                        // spaces are inserted.
                        do
                        {
                            this.Inlines.InsertBefore(inline, GetPadRightRun(1));
                            deltaX -= widthOfSpace;
                        }
                        while (deltaX > 0);
                    }
                    else if (deltaX < 0)
                    {
                        var previousInline = inline.PreviousInline;

                        do
                        {
                            if (previousInline == null)
                            {
                                break;
                            }

                            if (previousInline is LineBreak)
                            {
                                break;
                            }

                            var nextInline = inline.PreviousInline;
                            if (!(previousInline is Run run))
                            {
                                break;
                            }

                            if (!string.IsNullOrEmpty(run.Text))
                            {
                                if (!run.Text.EndsWith(" "))
                                {
                                    break;
                                }

                                // One trailing space is removed per pass, and a run left empty is
                                // taken out of the paragraph.
                                var text = run.Text.Substring(0, run.Text.Length - 1);
                                run.Text = text;
                                deltaX += widthOfSpace;
                                if (string.IsNullOrEmpty(run.Text))
                                {
                                    this.Inlines.Remove(run);
                                }
                            }
                            else
                            {
                                this.Inlines.Remove(run);
                            }

                            previousInline = nextInline;
                        }
                        while (deltaX < 0);
                    }
                }
            }
        }

        internal virtual void Backup()
        {
            // XamlWriter.Save serialises the whole paragraph, inlines included, into a string.
            this.backup = XamlWriter.Save(this);
        }

        internal virtual void Restore()
        {
            var backup = this.backup;

            if (string.IsNullOrEmpty(backup))
            {
                return;
            }

            var parsedParagraph = (Paragraph)XamlReader.Parse(backup);
            var inLines = parsedParagraph.Inlines.ToArray();
            // Clearing the parsed paragraph detaches its inlines, since a WPF inline can belong to
            // only one collection, so that they can be added here.
            parsedParagraph.Inlines.Clear();

            this.Inlines.Clear();
            this.Inlines.AddRange(inLines);
        }

        /// <summary>
        /// Builds a run of exactly leftFloor spaces; the count must not be negative, as
        /// string.PadRight throws for a negative width.
        /// </summary>
        private static Run GetPadRightRun(int leftFloor, System.Windows.Media.Brush background = null)
        {
            return new Run(string.Empty.PadRight(leftFloor)) { Background = background };
        }
    }
}
