/*
 * Memo entry for display, made of texts, a server id and state flags; only IdServer, IsSelected
 * and IsReordering are settable.
 */
namespace Bill.UI.ListeMemo
{
	public interface IMemoEntry
	{
        string EntryName { get; }

        string EntryComplement { get; }

        string RawText { get; }

        string OriginText { get; }

        long IdServer { get; set; }

        bool IsSelected { get; set; }

        bool IsExpired { get; }

		bool IsNavigable { get; }

        bool IsReordering { get;set; }

        bool IsEntryVisible { get; }
    }
}
