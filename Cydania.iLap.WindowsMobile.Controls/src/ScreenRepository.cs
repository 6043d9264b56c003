/*
 * Names IScreen instances by string key; it adds nothing to the dictionary it extends.
 */
using System.Collections.Generic;
namespace Cydania.iLap.WindowsMobile.Controls
{
    public class ScreenRepository : Dictionary<string, IScreen>
    {
        public ScreenRepository()
        {
        }
    }
}
