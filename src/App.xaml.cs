using System.Windows;

namespace FileShredder
{
    public partial class App : Application
    {
    }
}
