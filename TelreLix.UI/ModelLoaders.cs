/*
 * Each load request first asks for files in a dialog on the handler's thread. It then hands Load a
 * delegate that builds an ICodeModel; Load runs it in a thread-pool task and publishes the result
 * as CodeModelChanged. The class also listens to that event, so the last model published, by Load
 * or by anyone else, is the one a later coverage load works on. Assemblies and solutions go
 * through two different producers given the same arguments, and Famix files go through a parser.
 * Coverage reports are folded into the current model in place. A cancelled dialog ends the request
 * before anything is published.
 */
namespace TelreLix.UI
{
    using System;
    using System.IO;
    using System.Threading.Tasks;
    using Microsoft.Win32;
    using TelreLix.Domain.Model;
    using TelreLix.Domain.Model.Definition;
    using TelreLix.Service.AstWalker;
    using TelreLix.Service.AstWalker.ICSharpCode;
    using TelreLix.Service.AstWalker.Roslyn;
    using TelreLix.Service.ImportExport.Famix.Importer.Famix.RegexParser;
    using TelreLix.Tools.CoverageReportParser;
    using TelreLix.UI.Common;
    using TelreLix.UI.Common.EventArgs;

    /// <summary>
    /// Answers the Load* events: asks for the file(s), builds the code model off the UI thread between
    /// ApplicationBusy true and false, reports progress through the parse event and publishes CodeModelChanged.
    /// </summary>
    internal class ModelLoaders
    {
        /// <summary>
        /// Null until the first CodeModelChanged arrives; coverage loading is refused while it is.
        /// </summary>
        private ICodeModel currentModel;

        public ModelLoaders()
        {
            Globals.EventService.LoadAssemblyEvent.Subscribe(HandleLoadAssemblyEvent);
            Globals.EventService.LoadSolutionEvent.Subscribe(HandleLoadSolutionEvent);
            Globals.EventService.LoadFamixModelEvent.Subscribe(HandleLoadFamixModelEvent);
            Globals.EventService.LoadCoverageEvent.Subscribe(HandleLoadCoverageEvent);
            Globals.EventService.CodeModelChangedEvent.Subscribe(HandleCodeModelChangedEvent);
        }

        private void HandleLoadAssemblyEvent(ILoadAssemblyEventArgs eventArgs)
        {
            string[] paths = AskForFiles("Assemblies (*.dll;*.exe)|*.dll;*.exe", true);
            if (paths == null) return;
            // Every callback parameter gets Inform, so all the producer reports goes to
            // ParseEvent. The first file names the model, so choosing a.dll and b.dll gives a
            // model named a.
            Load(() => new AstCodeModelProducer().CreateCodeModel(new CodeModel(), Path.GetFileNameWithoutExtension(paths[0]), "C#",
                new AssemblyContainer { AssemblyPaths = paths }, Inform, Inform, Inform, Inform, Inform));
        }

        private void HandleLoadSolutionEvent(ILoadSolutionEventArgs eventArgs)
        {
            string[] paths = AskForFiles("Solutions and projects (*.sln;*.slnx;*.csproj)|*.sln;*.slnx;*.csproj", false);
            if (paths == null) return;
            Load(() => new RoslynCodeModelProducer().CreateCodeModel(new CodeModel(), Path.GetFileNameWithoutExtension(paths[0]), "C#",
                new AssemblyContainer { AssemblyPaths = paths }, Inform, Inform, Inform, Inform, Inform));
        }

        private void HandleLoadFamixModelEvent(ILoadFamixModelEventArgs eventArgs)
        {
            string[] paths = AskForFiles("Famix 3 models (*.mse)|*.mse", false);
            if (paths == null) return;
            Load(() => new Famix3Parser().ParseFile(paths[0]));
        }

        private void HandleLoadCoverageEvent(ILoadCoverageEventArgs eventArgs)
        {
            // Read into a local first, so the task keeps this model even if a later
            // CodeModelChanged replaces the field before it runs.
            ICodeModel model = currentModel;
            if (model == null)
            {
                Inform(this, "Load a code model before its coverage report.");
                return;
            }
            string[] paths = AskForFiles("Coverage reports (*.xml)|*.xml", false);
            if (paths == null) return;
            Load(() =>
            {
                using (var stream = File.OpenRead(paths[0]))
                {
                    foreach (var module in new GallioReportParser().ParseXmlCoverageReport(stream))
                    {
                        module.Accept(new CodeModelCoverageEnhancerVisitor(model));
                    }
                }
                // Returning the same, now enriched, instance makes Load republish it, so listeners
                // learn of the added coverage.
                return model;
            });
        }

        private void HandleCodeModelChangedEvent(ICodeModelChangedEventArgs eventArgs)
        {
            currentModel = eventArgs.CodeModel;
        }

        private void Load(Func<ICodeModel> produceCodeModel)
        {
            Globals.EventService.ApplicationBusyEvent.Publish(this, true);
            Task.Run(() =>
            {
                try
                {
                    // Runs on a pool thread, so the dialog has to be finished before Load is
                    // called. Any exception here, from the producer or from a subscriber run
                    // synchronously, ends as one ParseEvent message instead of escaping the task.
                    Globals.EventService.CodeModelChangedEvent.Publish(this, produceCodeModel());
                }
                catch (Exception e)
                {
                    Inform(this, "Loading failed: " + e.Message);
                }
                finally
                {
                    // Clears the busy state after success and failure alike.
                    Globals.EventService.ApplicationBusyEvent.Publish(this, false);
                }
            });
        }

        private void Inform(object sender, string name)
        {
            Globals.EventService.ParseEvent.Publish(sender, name);
        }

        private static string[] AskForFiles(string filter, bool multiselect)
        {
            var dialog = new OpenFileDialog { Filter = filter, Multiselect = multiselect };
            // ShowDialog returns bool?, and only true counts; cancel or a null result both give
            // null, which every handler takes as a reason to stop.
            return dialog.ShowDialog() == true ? dialog.FileNames : null;
        }
    }
}
