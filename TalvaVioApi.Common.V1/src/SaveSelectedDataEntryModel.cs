/*
 * One key-value entry; the parameterless constructor creates it without values, and the other
 * constructor sets both.
 */
namespace TalvaVioApi.Common.V1
{
    public class SaveSelectedDataEntryModel
    {
        public string Key { get; set; }
        public string Value { get; set; }

        public SaveSelectedDataEntryModel() { }

        public SaveSelectedDataEntryModel(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }
}
