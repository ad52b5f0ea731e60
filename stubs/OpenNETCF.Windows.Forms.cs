// Stands in for OpenNETCF.Windows.Forms (Smart Device Framework): the owner-drawn list behind
// ceTwit2's timeline, handed on to Windows Forms' own ListBox drawn with DrawMode.OwnerDrawFixed.
using System;
using System.Drawing;
using WF = System.Windows.Forms;

namespace OpenNETCF.Windows.Forms
{
    public enum DrawMode { OwnerDrawFixed = 1 }

    public class ListItem { }

    public delegate void DrawItemEventHandler(object sender, DrawItemEventArgs e);

    public class DrawItemEventArgs : WF.DrawItemEventArgs
    {
        public DrawItemEventArgs(Graphics graphics, Font font, Rectangle bounds, int index, WF.DrawItemState state)
            : base(graphics, font, bounds, index, state) { }

        public void DrawBackground(Color color)
        {
            using (SolidBrush brush = new SolidBrush(color))
                Graphics.FillRectangle(brush, Bounds);
        }
    }

    // Rows are ItemHeight high; DrawItem is raised for each visible row that holds an item.
    public class OwnerDrawnList : WF.ListBox
    {
        public OwnerDrawnList()
        {
            base.DrawMode = WF.DrawMode.OwnerDrawFixed;
            IntegralHeight = false;
        }

        public new event DrawItemEventHandler DrawItem;

        public new DrawMode DrawMode { get; set; }

        protected override void OnDrawItem(WF.DrawItemEventArgs e)
        {
            if (DrawItem != null && e.Index >= 0 && e.Index < Items.Count)
                DrawItem(this, new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, e.State));
        }

        // An index outside -1..Count-1 is ignored; a change redraws the rows.
        public override int SelectedIndex
        {
            get { return base.SelectedIndex; }
            set
            {
                if (value < -1 || value >= Items.Count) return;
                base.SelectedIndex = value;
                Invalidate();
            }
        }

        public new void EndUpdate()
        {
            base.EndUpdate();
            Invalidate();
        }

        public void EnsureVisible(int index)
        {
            if (index < 0 || index >= Items.Count) return;
            int rows = Math.Max(1, ClientSize.Height / ItemHeight);
            if (index < TopIndex) TopIndex = index;
            else if (index >= TopIndex + rows) TopIndex = index - rows + 1;
        }
    }

    public class ListBox2 : OwnerDrawnList
    {
        public Color EvenItemColor { get; set; }
        public bool ShowLines { get; set; }
        public bool ShowScrollbar { get; set; }
        public bool WrapText { get; set; }
    }
}
