// Stand-in for the Outlook interop assembly (Microsoft.Office.Interop.Outlook):
// only the types and members that src/ calls. On Windows with Office, the real interop assembly takes its place.
using System;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Application
    {
        Explorer ActiveExplorer();
    }

    public interface Explorer
    {
        NameSpace Session { get; }
    }

    public interface NameSpace
    {
        MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType);
    }

    public enum OlDefaultFolders
    {
        olFolderSentMail = 5,
        olFolderInbox = 6
    }

    public interface MAPIFolder
    {
        Items Items { get; }
    }

    public interface Items
    {
        object GetLast();
    }

    /// <summary>
    /// Outlook's MailItem.Body can also be set; this stub only reads it.
    /// </summary>
    public interface MailItem
    {
        DateTime CreationTime { get; }
        Attachments Attachments { get; }
        Recipients Recipients { get; }
        string ConversationTopic { get; }
        string Body { get; }
    }

    public interface Attachments
    {
        int Count { get; }
        Attachment this[object Index] { get; }
    }

    public interface Attachment
    {
        string FileName { get; }
    }

    public interface Recipients
    {
        Recipient this[object Index] { get; }
    }

    public interface Recipient
    {
        string Address { get; }
    }
}
