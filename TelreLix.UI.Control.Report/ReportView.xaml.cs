/*
 * Shows a summary of a code model: a header naming its first system, a pyramidal overview panel,
 * and one text line per metric value of that system. Loading happens when a caller passes an
 * element to LoadCodeModelElement, or on each code-model-changed event if the global event service
 * existed at construction. The pane properties return fixed values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using TelreLix.Domain.CodeModel;
using TelreLix.Domain.Model;
using TelreLix.UI.Common;
using TelreLix.UI.Common.Contracts;
using TelreLix.UI.Common.EventArgs;
using TelreLix.UI.Control.PyramidalOverview;

namespace TelreLix.UI.Control.Report
{
    [DisplayName("Report")]
    public partial class ReportView : UserControl, IDocumentPaneContract, ICodeModelElementLoader
    {
        public ReportView()
        {
            InitializeComponent();
            // LoadCodeModelElement casts this content back to PyramidalOverviewPanel, so other
            // content would make each load end in the catch branch.
            PyramidalPresenter.Content = new PyramidalOverviewPanel();
            // With no event service at construction the view never subscribes and only updates
            // through direct LoadCodeModelElement calls.
            if (Globals.EventService != null)
                Globals.EventService.CodeModelChangedEvent.Subscribe(HandleCodeModelChangedEvent);
        }

        private void HandleCodeModelChangedEvent(ICodeModelChangedEventArgs eventArgs)
        {
            LoadCodeModelElement(eventArgs.CodeModel);
        }

        public string TitleToolTip
        {
            get { return null; }
        }

        public bool FollowEvents
        {
            get { return false; }
            // The value is ignored, so the getter stays false.
            set { }
        }

        public string ContentId
        {
            get { return typeof(ReportView).FullName; }
        }

        public string Title
        {
            get { return "Report"; }
        }

        public string IconUri
        {
            get { return null; }
        }

        public object ToolPaneHeaderControls
        {
            get { return null; }
        }

        public void LoadCodeModelElement(ICodeModelElement element)
        {
            var codeModel = element as ICodeModel;
            // Null or non-ICodeModel elements only change the header; the report text and overview
            // panel keep their previous content.
            if (codeModel != null)
            {
                try
                {
                    var firstSystem = codeModel.Systems.FirstOrDefault();

                    if (firstSystem != null)
                        HeaderTextBlock.Text = string.Format("CodeModel {0}", firstSystem.Name);
                    else
                        HeaderTextBlock.Text = "CodeModel Loaded";

                    ((PyramidalOverviewPanel)PyramidalPresenter.Content).ModelLoaded(codeModel);

                    ReportTextBlock.Text = firstSystem != null ? BuildReport(firstSystem) : string.Empty;

                }
                catch (Exception e)
                {
                    // The overview panel is not reset here, so it may still show the prior model.
                    HeaderTextBlock.Text = string.Format("CodeModel could not be loaded: {0}", e.Message);
                    ReportTextBlock.Text = string.Empty;
                }
            }
            else
            {
                HeaderTextBlock.Text = "CodeModel is Null";
            }
        }

        private string BuildReport(ISystemDefinition firstSystem)
        {
            List<MetricValue> metricValues =
                firstSystem.MetricValues.ToList();

            StringBuilder sb = new StringBuilder();
            // For example, a metric named LOC with value string 120 gives the line "LOC: 120"; a
            // system with no metrics yields an empty string.
            foreach (var metricValue in metricValues)
            {
                sb.AppendLine(string.Format("{0}: {1}", 
                    metricValue.Definition.Name, metricValue.ValueAsString));
            }

            return sb.ToString();
        }
    }
}
