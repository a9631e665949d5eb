/*
 * Records Outlook mail events as boolean flags that other code can poll, with each private handler
 * setting one flag. ClearEvents resets every flag except newMail, which stays true once set. Open
 * and Send store whether the action was not cancelled, while Reply stores true regardless of
 * cancel.
 */
using System.Collections.Generic;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace TKCApp
{
    public class OutlookEvents
    {
        public bool open;
        public bool read;
        public bool send;
        public bool attachmentAdd;
        public bool attachmentRead;
        public bool reply;
        public bool itemLoad;
        public bool newMail;

        private bool initialized = false;

        public void ClearEvents()
        {
            open = false;
            read = false;
            send = false;
            attachmentAdd = false;
            attachmentRead = false;
            reply = false;
            itemLoad = false;
        }

        private void NewMail()
        {
            newMail = true;
        }

        private void ItemLoad(object item)
        {
            itemLoad = true;
        }

        private void Open(ref bool cancel)
        {
            // A cancelled open sets the flag back to false even if an earlier open set it.
            open = !cancel;
        }

        private void Read()
        {
            read = true;
        }

        private void Send(object item, ref bool cancel)
        {
            send = !cancel;
        }

        private void AttachmentAdd(object attachment)
        {
            attachmentAdd = true;
        }

        private void AttachmentRead(object attachment)
        {
            attachmentRead = true;
        }

        private void Reply(object response, ref bool cancel)
        {
            // The cancel argument is ignored here.
            reply = true;
        }

        private List<Outlook.MailItem> listedMails = new List<Outlook.MailItem>();
    }

}
