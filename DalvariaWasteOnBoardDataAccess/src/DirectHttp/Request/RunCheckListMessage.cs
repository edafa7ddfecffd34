/*
 * A serializable request message that exposes a checklist type through a read-only property backed
 * by a private field.
 */
using System;
using System.Xml.Serialization;
using Dalvaria.WasteOnBoard.Model.Checklist;

namespace Dalvaria.WasteOnBoard.DataAccess.DirectHttp.Request {
    [Serializable]
    internal class RunCheckListMessage : Message {
        private CheckListType m_checkListType;

        public CheckListType CheckListType { get {
                return this.m_checkListType;
            }
        }
    }
}
