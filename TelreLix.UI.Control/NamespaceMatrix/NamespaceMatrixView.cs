/*
 * Builds a dependency matrix for the namespaces under the loaded element, counting type accesses
 * between them and drawing the counts as bordered text cells in a grid inside a scroll viewer.
 * LoadCodeModelElement gathers the namespaces, maps each type to its namespace's index, fills a
 * square count array, then hands both to BuildMatrix, which rebuilds the whole grid. The view
 * subscribes to no event, so it changes only when LoadCodeModelElement is called.
 */
namespace TelreLix.UI.Control.NamespaceMatrix
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using TelreLix.Domain.Model;
    using TelreLix.UI.Common.Contracts;

    /// <summary>
    /// The matrix of the loaded element's namespaces: the cell in row i, column j counts the type dependencies
    /// (AccessedTypes) from the types of namespace i to the types of namespace j.
    /// </summary>
    public class NamespaceMatrixView : UserControl, IDocumentPaneContract
    {
        private readonly Grid matrixGrid = new Grid();

        private string currentElementName = "default";

        public NamespaceMatrixView()
        {
            Content = new ScrollViewer
                {
                    Content = matrixGrid,
                    HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
                    VerticalScrollBarVisibility = ScrollBarVisibility.Auto
                };
        }

        public void LoadCodeModelElement(ICodeModelElement codeModelElement)
        {
            // For an unnamed element the previous title name is kept.
            var namedElement = codeModelElement as INamedCodeModelElement;
            if (namedElement != null)
            {
                currentElementName = namedElement.Name;
            }

            // Namespaces without types are dropped, so every row and column can hold counts.
            var namespaces = LoadedNamespaces.Of(codeModelElement).Where(n => n.Types.Count > 0).ToList();
            var namespaceIndexOfType = new Dictionary<ITypeDefinition, int>();
            for (int i = 0; i < namespaces.Count; i++)
            {
                foreach (var type in namespaces[i].Types)
                {
                    // If a type object turns up in two namespaces, the later index wins.
                    namespaceIndexOfType[type] = i;
                }
            }

            var dependencies = new int[namespaces.Count, namespaces.Count];
            for (int i = 0; i < namespaces.Count; i++)
            {
                // Each access counts once per occurrence in AccessedTypes, and accesses within one
                // namespace land on the diagonal; for example, two accessed types of namespace 1
                // reached from the types of namespace 0 make dependencies[0, 1] equal 2.
                foreach (var accessedType in namespaces[i].Types.SelectMany(t => t.AccessedTypes))
                {
                    int j;
                    // Types outside the listed namespaces have no index and are skipped.
                    if (namespaceIndexOfType.TryGetValue(accessedType, out j))
                    {
                        dependencies[i, j]++;
                    }
                }
            }

            BuildMatrix(namespaces, dependencies);
        }

        private void BuildMatrix(IList<INamespaceDefinition> namespaces, int[,] dependencies)
        {
            // Cells, rows and columns of the previous load are all cleared, so a smaller model
            // leaves nothing behind.
            matrixGrid.Children.Clear();
            matrixGrid.RowDefinitions.Clear();
            matrixGrid.ColumnDefinitions.Clear();

            // One more row and column than namespaces: row 0 and column 0 hold the headers, so
            // namespace i sits at row and column i + 1.
            for (int i = 0; i <= namespaces.Count; i++)
            {
                matrixGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                matrixGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            }

            for (int i = 0; i < namespaces.Count; i++)
            {
                // Row headers carry the number and full name, column headers only the number, so
                // columns stay narrow while the numbers link the two.
                AddCell(i + 1, 0, (i + 1) + " " + namespaces[i].FullQualifiedName, namespaces[i].FullQualifiedName);
                AddCell(0, i + 1, (i + 1).ToString(), namespaces[i].FullQualifiedName);

                for (int j = 0; j < namespaces.Count; j++)
                {
                    // Zero counts stay blank so the filled cells stand out; the tooltip gives the
                    // direction, row namespace to column namespace.
                    AddCell(i + 1, j + 1, dependencies[i, j] > 0 ? dependencies[i, j].ToString() : "",
                        namespaces[i].FullQualifiedName + " -> " + namespaces[j].FullQualifiedName);
                }
            }
        }

        private void AddCell(int row, int column, string text, string toolTip)
        {
            var cell = new Border
                {
                    BorderBrush = Brushes.LightGray,
                    BorderThickness = new Thickness(0.5),
                    Padding = new Thickness(3, 1, 3, 1),
                    ToolTip = toolTip,
                    Child = new TextBlock { Text = text }
                };
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, column);
            matrixGrid.Children.Add(cell);
        }

        public bool FollowEvents { get; set; }

        public string ContentId
        {
            get { return GetType().FullName; }
        }

        public string Title
        {
            get { return string.Format("Namespace Matrix ({0})", currentElementName); }
        }

        public string TitleToolTip
        {
            get { return null; }
        }

        public string IconUri
        {
            get { return null; }
        }

        public object ToolPaneHeaderControls
        {
            get { return null; }
        }
    }
}
