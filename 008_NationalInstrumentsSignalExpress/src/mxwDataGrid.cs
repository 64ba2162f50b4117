using System;
using System.Collections.Generic;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.Plugins
{
    /// <summary>
    /// The tree grid of a PropertyBagTable: one node per property bag, one column per property.
    /// </summary>
    public class mxwDataGrid : TreeGridView
    {
        private bool m_InBeginEndAdd;
        private bool m_IsImporting;

        public bool CanChangeVisibleColumns { get; set; }
        public PropertyBag RootBag { get; set; }
        public bool InBeginEndAdd { get { return m_InBeginEndAdd; } }
        public bool IsImporting { get { return m_IsImporting; } }

        public string Filter
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public List<string> VisibleColumns
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public List<string> InvisibleColumns
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public void BeginAdd()
        {
            throw new NotImplementedException();
        }

        public void EndAdd()
        {
            throw new NotImplementedException();
        }

        public TreeGridNode Add(PropertyBag bag, TreeGridNode parent)
        {
            throw new NotImplementedException();
        }

        public void ImportBags()
        {
            throw new NotImplementedException();
        }
    }
}
