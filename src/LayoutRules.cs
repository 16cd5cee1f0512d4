/*
 * Holds one set of layout settings: the stacking order, the placement style, the spacing between
 * controls, a maximum size, a tab index and whether a label is sized together with the controls
 * after it. LayoutManager keeps one instance for the window. It also keeps one instance for each
 * tab index registered for a group. When neither a control's tab index nor its container's tab
 * index has rules, it falls back to the window instance. The full constructor stores every value
 * as given, with no range checks. Each property reads and writes its field directly.
 */
using System.Drawing;

namespace RALRAREX.Common
{
    /// <summary>
    /// Controls Container rules in relation to controls it contains
    /// </summary>
    public class LayoutRules
    {
        /// <summary>
        /// This is the default spacing. LayoutManager puts one spacing before the first control and
        /// one after each control it places.
        /// </summary>
        protected const int DEFAULT_CONTROL_SPACING = 1;
        
        protected eControlOrder _ControlOrder;
        protected eControlPlacement _ControlPlacement;
        protected int _ControlSpacing;
        /// <summary>
        /// X holds the width limit and Y holds the height limit. The default constructor leaves
        /// both at zero. LayoutManager replaces the window's copy with the screen working area and
        /// caps later sets at that area.
        /// </summary>
        protected Point _MaxControlSize;
        protected int _TabIndex;
        /// <summary>
        /// When true, LayoutManager checks whether a label fits by using the combined size of the
        /// label and the controls that follow it, so the group moves as one.
        /// </summary>
        protected bool _TieControlsToLabel;

        #region Constructors
        /// <summary>Default (empty) constructor</summary>
        public LayoutRules()
        {
            _ControlOrder = eControlOrder.Columns;
            _ControlPlacement = eControlPlacement.Skewed;
            _ControlSpacing = DEFAULT_CONTROL_SPACING;
            _MaxControlSize = new Point();
            _TabIndex = 0;
            _TieControlsToLabel = true;
        }
        /// <summary>Constructor for specific container rules</summary>
        /// <param name="co"></param>
        /// <param name="cp"></param>
        /// <param name="controlSpacing"></param>
        /// <param name="tabIndex"></param>
        /// <param name="maxSize"></param>
        /// <param name="tieControls"></param>
        public LayoutRules(eControlOrder co, eControlPlacement cp, int controlSpacing, int tabIndex, Point maxSize, 
            bool tieControls)
        {
            _ControlOrder = co;
            _ControlPlacement = cp;
            _ControlSpacing = controlSpacing;
            _MaxControlSize = maxSize;
            _TabIndex = tabIndex;
            _TieControlsToLabel = tieControls;
        }
        #endregion //Constructors
        
        #region Properties
        public eControlOrder ControlOrder
        {
            get { return _ControlOrder; }
            set { _ControlOrder = value;}
        }
        public eControlPlacement ControlPlacement
        {
            get { return _ControlPlacement; }
            set { _ControlPlacement = value; }
        }
        public int ControlSpacing
        {
            get { return _ControlSpacing; }
            set { _ControlSpacing = value; }
        }
        public Point MaxControlSize
        {
            get { return _MaxControlSize; }
            set { _MaxControlSize = value; }
        }
        public int TabIndex
        {
            get { return _TabIndex; }
            set { _TabIndex = value; }
        }
        public bool TieControlsToLabel
        {
            get { return _TieControlsToLabel; }
            set { _TieControlsToLabel = value; }
        }
        #endregion //Properties
    }
}
