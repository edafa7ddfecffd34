/*
 * Builds check-item groups from a server answer. Job checklists are appended to the caller's list,
 * while the start-run and end-run checklists replace the session's lists.
 */
using System.Xml;
using System.Xml.XPath;
using System.Collections.Generic;
using Dalvaria.WasteOnBoard.Model;
using Dalvaria.WasteOnBoard.Model.Checklist;


namespace Dalvaria.WasteOnBoard.DataAccess.Xml
{
    public static class Checklist
    {
        #region Fields
        #endregion

        #region Load

        public static void LoadJobChecklist(List<CheckItemGroup> groups, XPathDocument doc)
        {
            groups.AddRange(Groups(doc, "JobChecklist"));
        }

        public static void LoadRunChecklist(Model.Session session, XPathDocument doc)
        {
            // A missing list element gives an empty list, not null, for either checklist.
            session.StartRunChecklist = Groups(doc, "StartRunChecklist");
            session.EndRunChecklist = Groups(doc, "EndRunChecklist");
        }

        /// <summary>
        /// One CheckItemGroup element a group under the list's element (Id, Name, Description), its
        /// items as CheckItem elements under Items (Id, Label, IsMandatory).
        /// </summary>
        private static List<CheckItemGroup> Groups(XPathDocument doc, string listName)
        {
            var groups = new List<CheckItemGroup>();
            foreach (XPathNavigator row in doc.CreateNavigator().Select("//" + listName + "/CheckItemGroup"))
            {
                var group = new CheckItemGroup { Id = Helpers.Text(row, "Id"), Name = Helpers.Text(row, "Name"), Description = Helpers.Text(row, "Description") };
                // Index is the item count before the add, so items are numbered from 0. Only the
                // exact text true makes an item mandatory; True or 1 do not.
                foreach (XPathNavigator item in row.Select("Items/CheckItem"))
                    group.Items.Add(new CheckItem(Helpers.Text(item, "Id"), Helpers.Text(item, "Label"), Helpers.Text(item, "IsMandatory") == "true")
                        { GroupId = Helpers.Text(row, "Id"), GroupName = group.Name, Index = group.Items.Count, Enabled = true });
                groups.Add(group);
            }
            return groups;
        }
        #endregion
    }
}
