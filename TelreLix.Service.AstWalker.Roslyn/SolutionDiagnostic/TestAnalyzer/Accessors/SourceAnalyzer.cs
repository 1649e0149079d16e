/*
 * Prints a project's name, file path, whether it has documents and how many, then each document
 * name to the console, ending with blank lines.
 */
using Microsoft.CodeAnalysis;
using System;
using System.Linq;

namespace SolutionDiagnostic.TestAnalyzer.Accessors
{
    class SourceAnalyzer
    {
        private static void WriteProjectInfoToConsole(Project project)
        {
            Console.WriteLine(" - project name is: {0}", project.Name);
            Console.WriteLine(" - project's filepath is: {0}", project.FilePath);
            Console.WriteLine(" - project has documents: {0}", project.HasDocuments);
            // Documents is enumerated twice, once here to count and once below to list the names.
            Console.WriteLine(" - project has {0} documents", project.Documents.Count());
            Console.WriteLine(" - documents in project: ");
            foreach (var doc in project.Documents)
            {
                Console.WriteLine("   * {0}", doc.Name);

            }

            Console.WriteLine("\n");
        }
    }
}
