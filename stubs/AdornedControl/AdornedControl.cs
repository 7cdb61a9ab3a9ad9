// Stand-in for the AdornedControl library, which no registry here serves: a content control that
// shows its AdornerContent over its content, in the adorner layer, while IsAdornerVisible is true.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace AdornedControl
{
    public class AdornedControl : ContentControl
    {
        private bool isAdornerVisible;
        private ContentAdorner adorner;

        public AdornedControl()
        {
            Loaded += (sender, e) => UpdateAdorner();
        }

        public FrameworkElement AdornerContent { get; set; }

        public bool IsAdornerVisible
        {
            get { return isAdornerVisible; }
            set
            {
                isAdornerVisible = value;
                UpdateAdorner();
            }
        }

        // Before the control is in a window there is no adorner layer; Loaded tries again.
        private void UpdateAdorner()
        {
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
            if (layer == null || AdornerContent == null)
            {
                return;
            }
            if (adorner == null)
            {
                adorner = new ContentAdorner(this, AdornerContent);
            }
            layer.Remove(adorner);
            if (isAdornerVisible)
            {
                layer.Add(adorner);
            }
        }

        private class ContentAdorner : Adorner
        {
            private readonly FrameworkElement content;

            public ContentAdorner(UIElement adornedElement, FrameworkElement content) : base(adornedElement)
            {
                this.content = content;
                AddVisualChild(content);
            }

            protected override int VisualChildrenCount => 1;

            protected override Visual GetVisualChild(int index) => content;

            protected override Size MeasureOverride(Size constraint)
            {
                content.Measure(AdornedElement.RenderSize);
                return AdornedElement.RenderSize;
            }

            protected override Size ArrangeOverride(Size finalSize)
            {
                content.Arrange(new Rect(finalSize));
                return finalSize;
            }
        }
    }
}
