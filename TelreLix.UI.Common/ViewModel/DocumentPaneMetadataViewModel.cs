/*
 * Call ConfigureForView first: it fixes the content id and the view name that
 * ConfigureForCodeModelElement later puts in front of the element's name. Only
 * ConfigureForCodeModelElement raises change notifications; the other setters are seen by bindings
 * only when they read the values.
 */
namespace TelreLix.UI.Common.ViewModel
{
    using System;
    using TelreLix.Domain.Model;
    using TelreLix.UI.Common.Extensions;

    /// <summary>The pane data of a document view: its id and title from the view's type, and the element it shows.</summary>
    public class DocumentPaneMetadataViewModel : ViewModelBase
    {
        /// <summary>
        /// The display name is kept apart from Title so each new element rebuilds the title from it
        /// rather than from the previous title.
        /// </summary>
        private string viewName;

        public string ContentId { get; private set; }

        public string Title { get; private set; }

        public string CurrentElementFullName { get; private set; }

        public string IconUri { get; private set; }

        public bool IsFollowingEvents { get; set; }

        public void ConfigureForView(object view)
        {
            // The type's full name, so all views of one type get the same content id.
            ContentId = view.GetType().FullName;
            viewName = view.GetType().GetDisplayNameAttributeValue();
            Title = viewName;
        }

        public void SetIconUri(string iconUri)
        {
            IconUri = iconUri;
        }

        public void ConfigureForCodeModelElement(IFullQualifiedNameCodeModelElement codeModelElement)
        {
            // For example, display name "Code City" and element name "Foo" give "Code City (Foo)";
            // before ConfigureForView the view name is null and the title becomes " (Foo)".
            Title = String.Format("{0} ({1})", viewName, codeModelElement.Name);
            CurrentElementFullName = codeModelElement.FullQualifiedName;
            RaisePropertyChanged(() => Title);
            RaisePropertyChanged(() => CurrentElementFullName);
        }
    }
}
