using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Fenvato.Common.Controls.AncillaryServices.Adorners
{
    /// <summary>
    /// An adorner that hosts a framework element over the adorned element
    /// </summary>
    internal class TemplatedAdorner : Adorner
    {
        #region Fields

        /// <summary>
        /// Content of the adorner
        /// </summary>
        private readonly FrameworkElement _adornerFrameworkElement;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the number of visual child elements of the Adorner.
        /// </summary>
        /// <value>
        /// Always 1.
        /// </value>
        protected override int VisualChildrenCount
        {
            // Exactly one visual child: the hosted element.
            get
            {
                return 1;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor that initializes the visual elements of the adorner
        /// </summary>
        /// <param name="adornedElement">The adorned element (A textbox for example)</param>
        /// <param name="adornerFrameworkElement">Adorner content</param>
        public TemplatedAdorner( UIElement adornedElement, FrameworkElement adornerFrameworkElement )
            : base( adornedElement )
        {
            _adornerFrameworkElement = adornerFrameworkElement;
            // The visual link lets the content render and take input. The logical link lets it
            // resolve resources and inherited values through the adorner.
            AddVisualChild( _adornerFrameworkElement );
            AddLogicalChild( _adornerFrameworkElement );
        }
        #endregion
       
        #region Methods

        /// <summary>
        /// Implements any custom measuring behavior for the adorner.
        /// </summary>
        /// <param name="constraint">A <see cref="T:System.Windows.Size"/> object representing the upper limit the desired size of the Adorner. </param>
        /// <returns>
        /// A <see cref="T:System.Windows.Size"/> representing the desired size this element and all its child elements.
        /// </returns>
        protected override Size MeasureOverride( Size constraint )
        {
            // The content is forced to the full size the layer offers, and the adorner asks for
            // that same size.
            _adornerFrameworkElement.Width = constraint.Width;
            _adornerFrameworkElement.Height = constraint.Height;
            return constraint;
        }

        /// <summary>
        /// Arranges the content of the adorner.
        /// </summary>
        /// <param name="finalSize">A <see cref="T:System.Windows.Size"/> object representing the area the Adorner should use to arrange its content. </param>
        /// <returns>
        /// The actual <see cref="T:System.Windows.Size"/> used.
        /// </returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Placed at the adorner's origin. The offset comes only from the adorner's bound
            // Margin.
            _adornerFrameworkElement.Arrange( new Rect( new Point( 0, 0 ), finalSize ) );
            return finalSize;
        }

        /// <summary>
        /// Gets the required adorner in the given visual container. 
        /// </summary>
        /// <param name="index">The zero-based index of the child in the <see cref="P:System.Windows.Documents.Adorner.VisualChildrenCount"/> collection.</param>
        /// <returns>
        /// The child <see cref="T:System.Windows.Media.Visual"/> element.
        /// </returns>
        protected override Visual GetVisualChild(int index)
        {
            // The index is ignored because there is only one child.
            return _adornerFrameworkElement;
        }
        #endregion
    }
}
