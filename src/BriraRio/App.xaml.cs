using Microsoft.Maui.Controls;

namespace BriraRio
{
    public partial class App : Application
    {
        public App()
        {
            // Merges Colors.xaml and Styles.xaml; pages look their StaticResources up here.
            InitializeComponent();
        }

        protected override Window CreateWindow(IActivationState? activationState)
        {
            return new Window(new AppShell());
        }
    }
}
