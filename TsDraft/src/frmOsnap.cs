/*
 * Edits the object snap types and the free-point flag of a TsDraft instance. OnLoad checks each
 * box whose paired snap type is in draft.Snap.activeObjectSnaps. BtOK_Click rebuilds that array
 * from the checked boxes. The window position is kept in a static property, so each new dialog
 * opens where the last one closed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using devDept.Eyeshot;

namespace TsDraft
{
    public partial class frmOsnap : Form
    {
        private TsDraft draft;
        private CheckBox[] cbs;
        /// <summary>
        /// tipos is parallel to cbs: index i of one pairs with index i of the other, so both arrays
        /// must keep the same order and length.
        /// </summary>
        private objectSnapType[] tipos = { objectSnapType.Point,
            objectSnapType.End, objectSnapType.Mid,
            objectSnapType.Center, objectSnapType.Quad,
            objectSnapType.Intersec, objectSnapType.Near,
            objectSnapType.special, objectSnapType.perp};
        private static Point localForm { get; set; } = new Point(50, 50);

        public frmOsnap(TsDraft draft)
        {
            InitializeComponent();
            this.draft = draft;
            cbs = new CheckBox[]{checkPoint, checkEnd,
                checkMid, checkCenter, checkQuad, checkInt, checkNear,
                checkSpecial, checkPerp};
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Location = localForm;
            for (int i = 0; i < tipos.Length; i++)
                cbs[i].Checked = draft.Snap
                    .activeObjectSnaps.Contains(tipos[i]);
            checkFreePoints.Checked = draft.AccepFreePoint;
        }
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            localForm = Location;
        }
        private void BtOK_Click(object sender, EventArgs e)
        {
            List<objectSnapType> lt = new List<objectSnapType>();
            for (int i = 0; i < cbs.Length; i++)
                if(cbs[i].Checked)lt.Add( tipos[i]);
            // End and Mid each also switch on their special variant, which has no box of its own.
            if (checkEnd.Checked) lt.Add(objectSnapType.EndSpecial);
            if (checkMid.Checked) lt.Add(objectSnapType.MidSpecial);
            draft.Snap.activeObjectSnaps = lt.ToArray();
            draft.AccepFreePoint = checkFreePoints.Checked;

        }

        private void btTodos_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < tipos.Length; i++)
                cbs[i].Checked = true;
        }

        private void btNenhum_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < tipos.Length; i++)
                cbs[i].Checked = false;
        }
    }
}
