using Avalonia.Controls;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Remotely.Desktop.XPlat.ViewModels
{
    public partial class PromptForAccessWindowViewModel : BrandedViewModelBase
    {
        [ObservableProperty]
        private string _requestMessage;

        /// <summary>
        /// True once Yes is pressed; No or closing the window leaves it false.
        /// </summary>
        public bool PromptResult { get; set; }

        public void SetResultYes(object window)
        {
            PromptResult = true;
            ((Window)window).Close();
        }

        public void SetResultNo(object window)
        {
            PromptResult = false;
            ((Window)window).Close();
        }
    }
}
