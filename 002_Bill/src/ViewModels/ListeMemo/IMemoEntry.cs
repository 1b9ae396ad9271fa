/*
 * Describes a memo list entry: read-only texts and state flags, plus a server id, selection state
 * and reordering flag that callers may set.
 */
namespace Bill.ViewModels.ListeMemo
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

        bool IsReordering { get; set; 
        }

        bool IsEntryVisible { get; }
    }
}
