/*
 * The base for the explorer tree's nodes, one per definition of type T. IsSelected and TrySelect
 * both change selection through SetSelected, and only SetSelected calls the derived
 * RaiseItemChangedEvent. TrySelect searches depth first through the abstract Children. TryDeSelect
 * walks the children field instead, so it reaches only child nodes already stored there.
 */
using System.Collections.Generic;
using TelreLix.Domain.Model;
using TelreLix.UI.Common.ViewModel;

namespace TelreLix.UI.Control.ModelExplorer.ViewModels
{
    /// <summary>
    /// A node of the model explorer tree for one definition. Selecting it by the user raises the
    /// item changed event; selecting it through TrySelect may leave that out.
    /// </summary>
    public abstract class GenericCodeModelDefinitionViewModel<T> : ViewModelBase where T : INamedCodeModelElement
    {
        /// <summary>
        /// While this field is null, TryDeSelect goes no deeper than this node.
        /// </summary>
        protected ICollection<ICodeModelElementViewModel> children;
        private bool isSelected;
        private bool isExpanded;

        protected GenericCodeModelDefinitionViewModel(T definition)
        {
            Definition = definition;
            // Each node gets its own command set, bound to its definition.
            MenuCommands = new MenuCommandViewModel(definition);
        }

        public T Definition { get; private set; }

        public string Header => Definition.Name;

        public abstract string IconUri { get; }

        public abstract string FontSize { get; }

        public virtual string Opacity => "1.0";

        public abstract ICollection<ICodeModelElementViewModel> Children { get; }

        public MenuCommandViewModel MenuCommands { get; private set; }

        public bool IsSelected
        {
            get { return isSelected; }
            // Writes through the setter, such as from the tree view's binding, always pass
            // raiseEvent as true.
            set { SetSelected(value, true); }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                isExpanded = value;
                // Notifies on every set, even when the value is unchanged.
                RaisePropertyChanged(() => IsExpanded);
            }
        }

        /// <summary>Selects the node of the element in this subtree and expands the nodes above it.</summary>
        public bool TrySelect(ICodeModelElement codeModelElement, bool raiseEvent)
        {
            // This node is checked before its children, so a match here ends the search without
            // expanding anything.
            if (TrySelectSingle(codeModelElement, raiseEvent))
            {
                return true;
            }
            // A node whose Children is null ends its branch of the search with false.
            if (Children != null)
            {
                foreach (var child in Children)
                {
                    if (child.TrySelect(codeModelElement, raiseEvent))
                    {
                        // Expanding on the way back up opens every ancestor of the found node, for
                        // a type both its namespace and its system.
                        IsExpanded = true;
                        return true;
                    }
                }
            }
            return false;
        }

        public bool TrySelectSingle(ICodeModelElement codeModelElement, bool raiseEvent)
        {
            // Matching is by reference, so a separate but equal definition object is not found.
            if (!ReferenceEquals(Definition, codeModelElement))
            {
                return false;
            }
            SetSelected(true, raiseEvent);
            return true;
        }

        /// <summary>Deselects this node and the nodes built below it.</summary>
        public void TryDeSelect()
        {
            // Deselecting never raises the item changed event.
            SetSelected(false, false);
            if (children != null)
            {
                foreach (var child in children)
                {
                    child.TryDeSelect();
                }
            }
        }

        protected abstract void RaiseItemChangedEvent();

        private void SetSelected(bool value, bool raiseEvent)
        {
            // Setting the current value again does nothing: no notification and no event.
            if (isSelected == value)
            {
                return;
            }
            isSelected = value;
            RaisePropertyChanged(() => IsSelected);
            // Only a change to selected with raiseEvent true calls the event.
            if (isSelected && raiseEvent)
            {
                RaiseItemChangedEvent();
            }
        }
    }
}
