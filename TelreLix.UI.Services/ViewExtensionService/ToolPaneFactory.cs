using System;
using System.Collections.Generic;
using System.Linq;

using TelreLix.UI.Common.Contracts;
using TelreLix.UI.Common.ViewModel;
using TelreLix.UI.Control.DetailPane;
using TelreLix.UI.Control.StatusPane;
using TelreLix.UI.Control.ModelExplorer;


namespace TelreLix.UI.Services.ViewExtensionService
{
    /// <summary>
    /// Creates tool pane view models for a fixed set of control types, keyed by each type's full
    /// name.
    /// </summary>
    internal class ToolPaneFactory
    {
        /// <summary>
        /// List of the tool pane controls supported by this factory.
        /// </summary>
        private static readonly List<Type> ToolPanetypes = new List<Type>
            {
                typeof( ArtefactDetailPane ),
                typeof( Control.StatusPane.StatusPane ),
                typeof( ModelExplorerControl ),
            };
  
        /// <summary>
        /// Weak references let closed panes be collected. This class never removes entries, so dead
        /// references accumulate and readers must check IsAlive.
        /// </summary>
        private static readonly List<WeakReference> CreatedPanes = new List<WeakReference>();

        
        /// <summary>
        /// Returns the tool pane as configured by the viewModel
        /// </summary>
        /// <param name="contentId">the fullname of the viewed class</param>
        internal static ToolPaneViewModel CreateToolPaneViewModelByContentId(string contentId)
        {
            // An unknown contentId returns null instead of throwing, so callers must handle null.
            if (IsToolPane(contentId))
            {
                // Each call builds a new control instance, and the pane starts hidden.
                ToolPaneViewModel toolPaneViewModel =
                    new ToolPaneViewModel
                        {
                            Content = ResolveToolControlByContentId(contentId),
                            IsVisible = false
                        };

                CreatedPanes.Add(new WeakReference(toolPaneViewModel));

                return toolPaneViewModel;
            }
            return null;
        }
        
        
        /// <summary>
        /// Returns a set of tool pane ViewModel as configured by default
        /// </summary>
        internal static  IEnumerable<ToolPaneViewModel> BuildDefaultToolPaneViewModelSet()
        {
            // Lazy: every enumeration creates new view models and controls and adds more entries
            // to CreatedPanes.
            return ToolPanetypes.Select(c => CreateToolPaneViewModelByContentId(c.FullName));
        }


        /// <summary>
        /// Returns true if the control represented by contentId is a ToolPane as supported
        /// by this factory
        /// </summary>
        /// <param name="contentId">the fullname of the class represented by the control</param>
        internal static bool IsToolPane(string contentId)
        {
            // Case-sensitive ordinal match on the full name; a null contentId matches nothing.
            return ToolPanetypes.Any(c => c.FullName.Equals(contentId));         
        }


        /// <summary>
        /// Returns a list of all created panes
        /// </summary>
        internal static List<WeakReference> GetCreatedPanes()
        {
           // Returns the shared list itself, not a copy, so changes by callers affect the factory.
           return CreatedPanes; 
        }


        /// <summary>
        /// returns a tool pane contract based on the content type
        /// </summary>
        /// <param name="contentId">the fullname of the viewed class</param>
        private static IToolPaneContract ResolveToolControlByContentId(string contentId)
        {
            var toolType = ToolPanetypes.FirstOrDefault(c => c.FullName.Equals(contentId));

            if (toolType != null)
            {
                // Needs a public parameterless constructor or Activator throws. A type not
                // implementing IToolPaneContract yields null Content.
                return Activator.CreateInstance(toolType) as IToolPaneContract;
            }
            return null;
        }

    }
}
