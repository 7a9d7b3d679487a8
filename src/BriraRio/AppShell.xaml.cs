/*
 * Defines the app's navigation Shell, which loads its content from XAML in the constructor.
 */
using Microsoft.Maui.Controls;

namespace BriraRio
{
    public partial class AppShell : Shell
    {
        public AppShell()
        {
            InitializeComponent();
        }
    }
}
