/*
 * Shows pyramid overview metrics in labels defined in XAML, either for a whole loaded code model
 * or for a single selected namespace. Both paths go through the Values setter. ModelLoaded
 * computes model-wide totals, and namespace selection events from the global event service replace
 * them with one namespace's totals, so the panel shows whichever arrived last. Tooltips are
 * attached once, when the panel is constructed.
 */
using System.Windows;
using System.Windows.Controls;
using TelreLix.Domain.Model;
using TelreLix.UI.Common;
using TelreLix.UI.Common.EventArgs;
using TelreLix.UI.Common.Events;
using TelreLix.UI.Control.PyramidalOverview.Properties;

namespace TelreLix.UI.Control.PyramidalOverview
{
	/// <summary>
	/// Interaction logic for PyramidalOverviewPanel.xaml
	/// </summary>
	public partial class PyramidalOverviewPanel : UserControl
	{
		public PyramidalOverviewPanel()
		{
			InitializeComponent();
			// Runs after InitializeComponent because the named label fields are only set once the
			// XAML has loaded.
			this.CreateTooltip();

			// When there is no global event service the subscription is skipped, and the panel
			// then changes only through ModelLoaded.
			if(Globals.EventService != null)
				Globals.EventService.NamespaceDefinitionSelectionEvent.Subscribe(HandleNamespaceDefinitionSelectionEvent);
		}

		/// <summary>
		/// A selection overwrites any model-wide values on display until the next selection or
		/// model load.
		/// </summary>
		private void HandleNamespaceDefinitionSelectionEvent(INamespaceDefinitionEventArgs eventArgs)
		{
			this.Values = PyramidalOverviewHelper.GetPyramidalOverviewValues(eventArgs.NamespaceDefinition);
		}

		private void CreateTooltip()
		{
			this.AndcLabel.ToolTip = new CodeModelToolTip(Tooltips.AndcLabel, Tooltips.AndcText);
			this.AhhLabel.ToolTip = new CodeModelToolTip(Tooltips.AhhLabel, Tooltips.AhhText);
			this.NopLabel.ToolTip = new CodeModelToolTip(Tooltips.NopLabel, Tooltips.NopText);
			this.NocLabel.ToolTip = new CodeModelToolTip(Tooltips.NocLabel, Tooltips.NocText);
			this.NomLabel.ToolTip = new CodeModelToolTip(Tooltips.NomLabel, Tooltips.NomText);
			this.LocLabel.ToolTip = new CodeModelToolTip(Tooltips.LocLabel, Tooltips.LocText);
			this.CycloLabel.ToolTip = new CodeModelToolTip(Tooltips.CycloLabel, Tooltips.CycloText);

			this.NomRightTextBox.ToolTip = new CodeModelToolTip(Tooltips.NomLabel, Tooltips.NomText);
			this.CallsMiddleLabel.ToolTip = new CodeModelToolTip(Tooltips.CallsLabel, Tooltips.CallsText);
			this.FanoutMiddleLabel.ToolTip = new CodeModelToolTip(Tooltips.FanoutLabel, Tooltips.FanoutText);

			this.NocNopLabel.ToolTip = new CodeModelToolTip(Tooltips.NocNopLabel, Tooltips.NocNopText);
			this.NomNocLabel.ToolTip = new CodeModelToolTip(Tooltips.NomNocLabel, Tooltips.NomNocText);
			this.LocNomLabel.ToolTip = new CodeModelToolTip(Tooltips.LocNomLabel, Tooltips.LocNomText);
			this.CycloLocLabel.ToolTip = new CodeModelToolTip(Tooltips.CyclonLocLabel, Tooltips.CyclonLocText);

			this.CallsOperationLabel.ToolTip = new CodeModelToolTip(Tooltips.CallsOperationLabel, Tooltips.CallsOperationText);
			this.FanoutOperationLabel.ToolTip = new CodeModelToolTip(Tooltips.FanoutOperationLabel, Tooltips.FanoutOperationText);

		}

		public void ModelLoaded(ICodeModel model)
		{
			this.Values = PyramidalOverviewHelper.GetPyramidalOverviewValues(model);
		}

		/// <summary>
		/// Holds the last assigned values. Until Values is first set, this is a default struct with
		/// every count at zero and a null AverageHierarchyHeight, and no label is written from it.
		/// </summary>
		private PyramidalOverviewValues pyramidalOverviewValues = new PyramidalOverviewValues();

		public PyramidalOverviewValues Values
		{
			get { return pyramidalOverviewValues; }
			// Each set rewrites every bound label. The ratio figures are computed properties of
			// the struct, so they are recalculated from the new counts on every assignment.
			set
			{
				pyramidalOverviewValues = value;

				this.NocLabel.Content = pyramidalOverviewValues.NumberOfClasses;
				this.NomLabel.Content = pyramidalOverviewValues.NumberOfMethods;
				this.NopLabel.Content = pyramidalOverviewValues.NumberOfPackages;
				this.CycloLabel.Content = pyramidalOverviewValues.CyclomaticComplexity;
				this.LocLabel.Content = pyramidalOverviewValues.NumberOfStatements;

				// These are the ratios: types per package, methods per type, statements per method
				// and complexity per statement; for example, 10 types in 2 packages shows 5.
				this.NocNopLabel.Content = pyramidalOverviewValues.PackageStructuring;
				this.NomNocLabel.Content = pyramidalOverviewValues.ClassStructuring;
				this.LocNomLabel.Content = pyramidalOverviewValues.OperationStructuring;
				this.CycloLocLabel.Content = pyramidalOverviewValues.IntrinsicMethodComplexity;

				this.AndcLabel.Content = pyramidalOverviewValues.AverageNumberOfDerivedClasses;
				this.AhhLabel.Content = pyramidalOverviewValues.AverageHierarchyHeight;

                this.CallsMiddleLabel.Content = pyramidalOverviewValues.NumberofOperationCalls;

			}
		}
	}
}
