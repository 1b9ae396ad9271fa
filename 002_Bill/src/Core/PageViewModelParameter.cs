namespace Bill
{
    /// <summary>
    /// One key/value pair handed to a page view model, from a link's query string or from the
    /// screen that opens it.
    /// </summary>
    public class PageViewModelParameter
    {
        public string Key { get; }
        public string Value { get; }

        public PageViewModelParameter(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }
}
