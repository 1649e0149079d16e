/*
 * Builds tooltip content as a vertical stack: an 18-point, left-aligned heading above a body text
 * block fixed at 390 units wide.
 */
using System.Windows;
using System.Windows.Controls;

namespace TelreLix.UI.Control.PyramidalOverview
{
	class CodeModelToolTip : StackPanel
	{
		private TextBlock toolTipTextBlock = null;
		private System.Windows.Controls.Label toolTipLabel = null;
		
		public CodeModelToolTip(string label, string text)
		{
			this.toolTipLabel = new System.Windows.Controls.Label()
			{
                FontSize = 18,
                HorizontalAlignment = HorizontalAlignment.Left
			};
			this.toolTipTextBlock = new TextBlock(){Width = 390, TextAlignment = TextAlignment.Left};
			this.Children.Add(this.toolTipLabel);
			this.Children.Add(this.toolTipTextBlock);
			// Wrapping only breaks long text into lines because of the fixed width set above.
			this.toolTipTextBlock.TextWrapping = TextWrapping.Wrap;
			this.toolTipLabel.Content = label;
			this.toolTipTextBlock.Text = text;
		}
	}
}
