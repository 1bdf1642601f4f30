/*
 * Contract for a module that holds a TinyIoC container and has a Load step.
 */
using Xamarin.Forms;
using TinyIoC;

namespace drarolix.Modules
{
    public interface IeBankPlatformModule
    {
        TinyIoCContainer Container { get; set; }

        void Load();
    }
}
