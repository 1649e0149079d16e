using TelreLix.Domain.Model;
using System.IO;

namespace TelreLix.Service.ImportExport.Importer.Famix
{
	/// <summary>
	/// Interface definition for MSE parser object. Default Parsermotor is MseParser.CreateParser().
	/// </summary>
	public interface IMseParser
	{
		/// <summary>
		/// Interface for parsing status.
		/// </summary>
		IMseParserStatus ParserStatus { get; }

		/// <summary>
		/// Gets the code model.
		/// </summary>
		/// <value>The code model.</value>
		ICodeModel CodeModel { get; }

		/// <summary>
		/// Gets or sets the source.
		/// </summary>
		/// <value>The source.</value>
		string Source { get; set; }

		/// <summary>
		/// Gets or sets the famix stream reader.
		/// </summary>
		/// <value>The famix stream.</value>
		TextReader FamixStreamReader { get; set; }

		/// <summary>
		/// Parses the specified famix stream.
		/// </summary>
		/// <param name="famixStream">The famix stream.</param>
		void Parse(TextReader famixStream);

		/// <summary>
		/// Parses this instance.
		/// </summary>
		void Parse();

		/// <summary>
		/// Wires the parsed elements.
		/// </summary>
		void Wire();
	}
}
