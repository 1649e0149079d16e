using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;
using TelreLix.UI.Control.MetricTreemap3D.Glyphs;

namespace TelreLix.UI.Control.MetricTreemap3D
{
	/// <summary>
	/// Is used to calculate the lines between type glyphs to visualize dependecies
	/// </summary>
	internal class CouplingBuilderNotUsed
	{
		/// <summary>
		/// Service to use logging
		/// </summary>
		private static readonly ILog LOGGER = LogManager.GetLogger(typeof(MetricTreemap3DControl));

		/// <summary>
		/// Mapping from Code model elements to glyphs
		/// </summary>
		private IDictionary<ICodeModelElement, AbstractGlyph> artifactToGlyphsMapping;

		/// <summary>
		/// The offset of the lines
		/// </summary>
		private double lineOffset = 2;

		/// <summary>
		/// Lines created
		/// </summary>
		private List<AbstractLineGlyph> result = new List<AbstractLineGlyph>();

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="artifactToGlphsMapping">Mapping from Code model elements to glyphs</param>
		public CouplingBuilderNotUsed(IDictionary<ICodeModelElement, AbstractGlyph> artifactToGlyphsMapping)
		{
			// The mapping is kept by reference and read on the worker thread while BuildAsync
			// runs.
			this.artifactToGlyphsMapping = artifactToGlyphsMapping;
		}

		/// <summary>
		/// Builds the lines
		/// </summary>
		/// <param name="clickedGlyph">The glyph that was clicked</param>
		internal async Task<IEnumerable<AbstractLineGlyph>> BuildAsync(AbstractGlyph clickedGlyph, CancellationToken cancellationToken)
		{
			// The same token goes to Task.Run and to the checks inside, so a cancel ends the task
			// as cancelled and this await throws OperationCanceledException.
			await Task.Run(() => ShowAfferentCouplings(clickedGlyph, cancellationToken), cancellationToken);

			return result;
		}

		/// <summary>
		/// Shows the afferent dependencies (either lines or coupling concrete)
		/// </summary>
		private void ShowAfferentCouplings(AbstractGlyph clickedGlyph, CancellationToken cancellationToken)
		{
			DateTime start = DateTime.Now;
			LOGGER.Info("ShowAfferentCouplings started at: " + start.ToString());

			// Checked at every level of the recursion so a cancel stops the descent through
			// namespaces early. Lines added before it stay in result.
			if (cancellationToken.IsCancellationRequested)
				cancellationToken.ThrowIfCancellationRequested();

			// Only cube glyphs for a system, namespace or type produce lines. Any other glyph adds
			// nothing.
			if (clickedGlyph is AbstractCubeGlyph && (clickedGlyph as AbstractCubeGlyph).Node.VisualModelElement.CodeModelElement is SystemDefinition)
			{
				AbstractCubeGlyph cubeGlyph = clickedGlyph as AbstractCubeGlyph;
				SystemDefinition System = cubeGlyph.Node.VisualModelElement.CodeModelElement as SystemDefinition;

				ICollection<INamespaceDefinition> nameSpaces = System.Namespaces;

				foreach (NamespaceDefinition ns in nameSpaces)
				{
					if (artifactToGlyphsMapping.ContainsKey(ns))
					{
						//Call recursively
						ShowAfferentCouplings(artifactToGlyphsMapping[ns], cancellationToken);
					}
					else
					{
						LOGGER.WarnFormat("No glyph for namespace '{0}' found", ns.FullQualifiedName);
					}
				}
			}
			else if (clickedGlyph is AbstractCubeGlyph && (clickedGlyph as AbstractCubeGlyph).Node.VisualModelElement.CodeModelElement is NamespaceDefinition)
			{
				AbstractCubeGlyph cubeGlyph = clickedGlyph as AbstractCubeGlyph;
				NamespaceDefinition nameSpace = cubeGlyph.Node.VisualModelElement.CodeModelElement as NamespaceDefinition;

				//Call this method recursively for all types and nested namespaces
				foreach (TypeDefinition typeDefinition in nameSpace.Types)
				{
					if (artifactToGlyphsMapping.ContainsKey(typeDefinition))
					{
						//Create the afferent coupling glyph
						CreateAfferentCouplingsGlyphsForTypeDefinition(artifactToGlyphsMapping[typeDefinition], cancellationToken);
					}
					else
					{
						LOGGER.WarnFormat("No glyph for type '{0}' found", typeDefinition.FullQualifiedName);
					}
				}

				// Nested namespaces are handled after this namespace's own types, so the walk is
				// depth-first.
				foreach (NamespaceDefinition ns in nameSpace.NestedNamespaces)
				{

					if (artifactToGlyphsMapping.ContainsKey(ns))
					{
						//Call recursively
						ShowAfferentCouplings(artifactToGlyphsMapping[ns], cancellationToken);
					}
					else
					{
						LOGGER.WarnFormat("No glyph for namespace '{0}' found", ns.FullQualifiedName);
					}
				}

			}
			else if (clickedGlyph is AbstractCubeGlyph && (clickedGlyph as AbstractCubeGlyph).Node.VisualModelElement.CodeModelElement is TypeDefinition)
			{
				CreateAfferentCouplingsGlyphsForTypeDefinition(clickedGlyph, cancellationToken);
			}

			DateTime end = DateTime.Now;
			LOGGER.Info("ShowAfferentCouplings finished at: " + end.ToString() + " Duration : " + (end - start).ToString());
		}

		/// <summary>
		/// Creates the glyphs for the lines in the 3D world
		/// </summary>
		/// <param name="clickedGlyph">The glyph that was clicked</param>
		private void CreateAfferentCouplingsGlyphsForTypeDefinition(AbstractGlyph clickedGlyph, CancellationToken cancellationToken)
		{
			if (cancellationToken.IsCancellationRequested)
				cancellationToken.ThrowIfCancellationRequested();

			if (clickedGlyph is AbstractCubeGlyph && (clickedGlyph as AbstractCubeGlyph).Node.VisualModelElement.CodeModelElement is TypeDefinition)
			{
				AbstractCubeGlyph cubeGlyph = clickedGlyph as AbstractCubeGlyph;
				TypeDefinition typeDefinition = cubeGlyph.Node.VisualModelElement.CodeModelElement as TypeDefinition;

				//If there are coupled types 
				if (typeDefinition.AccessingTypes != null && typeDefinition.AccessingTypes.Count > 0)
				{
					//Calculate the starting point
					Point3D clickedGlyphPoint = new Point3D(cubeGlyph.Cube.X + cubeGlyph.Cube.SizeX / 2 + lineOffset,
															cubeGlyph.Cube.Y + cubeGlyph.Cube.SizeY / 2 + lineOffset,
															cubeGlyph.Cube.Z + cubeGlyph.Cube.SizeZ);

					foreach (TypeDefinition incTypeDefinition in typeDefinition.AccessingTypes)
					{
						// Checked per accessing type so a long list can stop partway through.
						if (cancellationToken.IsCancellationRequested)
							cancellationToken.ThrowIfCancellationRequested();

						// An accessing type with no glyph in the mapping raises
						// KeyNotFoundException; only that line is skipped and the other accessing
						// types still get theirs.
						try
						{
							// Same anchor rule as the start point: X=10, SizeX=4 and lineOffset=2
							// give 10+2+2=14. Z is the top face, Z+SizeZ.
							AbstractCubeGlyph couplingTypeCube = artifactToGlyphsMapping[incTypeDefinition] as AbstractCubeGlyph;

							// Calculate the point of the coupled type
							Point3D targetGlyphPoint = new Point3D(couplingTypeCube.Cube.X + couplingTypeCube.Cube.SizeX / 2 + lineOffset,
																	couplingTypeCube.Cube.Y + couplingTypeCube.Cube.SizeY / 2 + lineOffset,
																	couplingTypeCube.Cube.Z + couplingTypeCube.Cube.SizeZ);

							//Create incoming line glyph
							IncomingDependencyLineGlyph lineGlyph = new IncomingDependencyLineGlyph(MaxHeight + 50,
									targetGlyphPoint, incTypeDefinition, clickedGlyphPoint, typeDefinition, AfferentCouplingColor, 50);
							// Freezing makes the model content read-only, so the UI thread can use
							// it even though it was built on the worker thread started in
							// BuildAsync.
							lineGlyph.Model.Content.Freeze();		//FREEZE

							result.Add(lineGlyph);

						}
						catch (KeyNotFoundException)
						{
							Console.WriteLine("Key not found: " + incTypeDefinition.FullQualifiedName);
						}
					}
				}
			}
		}


		/// <summary>
		/// The color to use for afferent coupling
		/// </summary>
		public Color AfferentCouplingColor { get; set; }

		/// <summary>
		/// The maximum Height of the treemap
		/// </summary>
		public double MaxHeight { get; set; }
	}
}
