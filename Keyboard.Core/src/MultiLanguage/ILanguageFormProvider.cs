/*
 * Applies one language's resources to a control through a LanguageManager and returns a bool.
 */
using System.Windows.Forms;

namespace Keyboard.Core.MultiLanguage
{
    public interface ILanguageFormProvider
    {
        bool LoadResource(LanguageManager manager,Control form, string language);
    }
}
