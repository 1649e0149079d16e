/*
 * An empty view model that adds nothing to ViewModelBase.
 */
using static TelreLix.UI.Common.Globals;
using TelreLix.UI.Common.ViewModel;

namespace TelreLix.UI.Control.ModelExplorer.ViewModels
{
    class SearchModuleViewModel : ViewModelBase
    {
        public SearchModuleViewModel()
        {
            
        }
    }
}
