/*
 * Holds a name and a description for one consent SDK entry.
 */
using Newtonsoft.Json;

namespace OneTrust.ViewModels
{
    class ConsentSdk
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
