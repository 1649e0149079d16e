namespace TelreLix.Service.ImportExport.Importer.Famix
{
	/// <summary>
	/// Defines the interface for parser status informations. This is useful for error output or progress indicator.
	/// </summary>
	public interface IMseParserStatus
	{
		/// <summary>
		/// Gets or sets the info.
		/// </summary>
		/// <value>The info.</value>
		string Info { get; set; }
		/// <summary>
		/// Gets or sets the source.
		/// </summary>
		/// <value>The source.</value>
		string Source { get; set; }
		/// <summary>
		/// Gets or sets the line number.
		/// </summary>
		/// <value>The line number.</value>
		int LineNumber { get; set; }
		/// <summary>
		/// Gets or sets the line.
		/// </summary>
		/// <value>The line.</value>
		string Line { get; set; }
		/// <summary>
		/// Gets or sets the current token.
		/// </summary>
		/// <value>The current token.</value>
		string CurrentToken { get; set; }
		/// <summary>
		/// Gets or sets the previous token.
		/// </summary>
		/// <value>The previous token.</value>
		string PreviousToken { get; set; }

		/// <summary>
		/// Gets the name of the current state.
		/// </summary>
		/// <value>The name of the current state.</value>
		string CurrentState { get; }

		/// <summary>
		/// Gets the name of the previous state.
		/// </summary>
		/// <value>The name of the previous state.</value>
		string PreviousState { get; }
	}
}
