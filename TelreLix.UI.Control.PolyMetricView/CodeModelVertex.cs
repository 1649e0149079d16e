/*
 * Wraps a visual element that carries a code-model type as a bindable graph vertex. The
 * constructor copies the element's brush into ColorBrush. IsSelected later swaps that brush for a
 * green one or restores the element's own brush, and each real change raises a notification. Type
 * data and sizes are read live from the wrapped element.
 */
using System;
using System.Diagnostics;
using TelreLix.Domain.Model;
using TelreLix.UI.Common.ViewModel;
using TelreLix.UI.Common.VisualModel.Model;
using System.Windows.Media;

namespace TelreLix.UI.Control.PolyMetricView
{
    [DebuggerDisplay("{TypeName}")]
    public class CodeModelVertex : ViewModelBase
    {
        private readonly IVisualElement visualElement;

        /// <summary>
        /// Both the element and its CodeModelElement must be non-null. TypeName, IsInterface and
        /// ToString also need CodeModelElement to be an ITypeDefinition, since TypeDefinition
        /// yields null otherwise and they dereference it.
        /// </summary>
        public CodeModelVertex(IVisualElement visualElement)
        {
            if (visualElement == null)
                throw new ArgumentNullException("visualElement");
            if (visualElement.CodeModelElement == null)
                throw new ArgumentNullException("visualElement.CodeModelElement");

            this.visualElement = visualElement;
            ColorBrush = this.visualElement.ColorBrush;
        }


        public String ID { get; set; }

        public ITypeDefinition TypeDefinition
        {
            get { return visualElement.CodeModelElement as ITypeDefinition; }
        }

        private bool isSelected;

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                // Only a real change swaps the brush. Selecting creates a fresh green brush each
                // time, and deselecting returns to whatever brush the element holds at that
                // moment.
                if (value != isSelected)
                {
                    isSelected = value;
                    if (isSelected)
                    {
                        this.ColorBrush = new SolidColorBrush(Colors.LawnGreen);
                    }
                    else
                    {
                        ColorBrush = visualElement.ColorBrush;
                    }
                }
            }
        }

        public string TypeName
        {
            get { return TypeDefinition.Name; }
        }

        public bool IsInterface
        {
            get { return TypeDefinition.IsInterface; }
        }

        public string PolyMetricValues
        {
            get
            {
                if (visualElement != null)
                {
                    return visualElement.Description;
                }
                return String.Empty;
            }
        }

        public int Width
        {
            // Adds 5 to the truncated metric, so a WidthValue of 12.7 gives 17 and 0 gives 5.
            get { return 5 + (int)visualElement.WidthValue; }
        }

        public int Height
        {
            get { return 5 + (int)visualElement.HeightValue; }
        }

        private Brush colorBrush;

        public Brush ColorBrush
        {
            get { return colorBrush; }
            private set
            {
                // The value must be non-null because Equals is called on it. Brushes compare by
                // reference, so a new brush instance always counts as a change.
                if (!value.Equals(colorBrush))
                {
                    colorBrush = value;
                    RaisePropertyChanged("ColorBrush");
                }
            }
        }

        public override string ToString()
        {
            return string.Format("{0}", TypeDefinition.FullQualifiedName);
        }
    }
}
