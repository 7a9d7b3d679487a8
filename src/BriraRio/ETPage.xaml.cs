/*
 * Code-behind for a .NET MAUI content page defined in XAML.
 */
using Microsoft.Maui.Controls;

namespace BriraRio
{
    public partial class ETPage : ContentPage
    {
        public ETPage()
        {
            // Builds the controls declared in the XAML; without it the page stays empty.
            InitializeComponent();
        }
    }
}
