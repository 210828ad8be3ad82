namespace Remotely.Desktop.Linux.ViewModels
{
    public class PromptForAccessWindowViewModel : XPlat.ViewModels.PromptForAccessWindowViewModel
    {
    }
}
