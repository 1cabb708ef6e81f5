// Stand-in for UC.Common.Sytazo.XuPropertyCommand, the UVC extension-unit controls of the Sytazo cameras (device
// protocol not here): only the control its callers name.
namespace UC.Common.Sytazo;

public enum XuPropertyCommand
{
    Sc25aUpgrade,
}
