using System.Windows;
using System.Windows.Resources;

namespace CleanXBAP
{
    public partial class App : Application
    {
    }
}
