using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using HPRO.SDIG.Controls;
using HPRO.SDIG.GraphicsControls;

namespace RALRAREX.Common
{
    /// <summary>
    /// Helper class to conditionally layout a collection of controls.
    /// </summary>
    /// <remarks>To use the layout manager, limit the size of the controls, then set control 
    /// geometry values using the SetGroupControlRules (for groups of controls, and the 
    /// SetMainWindowRules methods for the main form.  Controls must be added to the form
    /// prior to running the layout functions.  Form size is changed to accommodate layout
    /// and so that there is enough room between controls to "draw" a border
    /// </remarks>
    public partial class LayoutManager
    {
        /// <summary>
        /// identifies conditions that prevent controls from fitting in their container
        /// </summary>
        protected enum eControlSize : ushort { JustRight = 0x00, TooTall = 0x02, TooWide = 0x01 }
        
        /// <summary>
        /// Location and size of the drawn border; the constructor starts them as empty values and
        /// no method shown here changes them.
        /// </summary>
        protected Point _BorderLocation;
        protected Size _BorderSize;
        protected int _BorderThickness;
        /// <summary>
        /// Per-group rules, keyed by the tab index of the container they apply to.
        /// SetGroupControlRules adds to it and GetControlRules reads from it.
        /// </summary>
        protected Dictionary<int, LayoutRules> _ControlLayoutRulesDictionary;
        protected LayoutRules _MainWindowRules;
        protected HProControlForm _ParentForm;
        /// <summary>
        /// While this is true, MakeControlFit skips the fit check and MoveControl keeps curLocation
        /// exactly as given. Nothing shown ever sets it to true.
        /// </summary>
        protected bool _PlacedBorder;
        protected Point _ScreenWorkingArea;

        #region Constructors
        public LayoutManager(HProControlForm wnd)
        {
            _BorderLocation = new Point();
            _BorderSize = new Size();
            _BorderThickness = 0;
            _ControlLayoutRulesDictionary = new Dictionary<int, LayoutRules>();
            _MainWindowRules = new LayoutRules();
            _ParentForm = wnd;
            _PlacedBorder = false;
            Rectangle screenWorkingArea = Screen.PrimaryScreen.WorkingArea;
            // The window limit starts at the primary screen's working area. That area also caps
            // later MaxWindowSize values, so on a 1920x1040 work area a request of 2500x900
            // becomes 1920x900.
            _ScreenWorkingArea = _MainWindowRules.MaxControlSize = new Point(screenWorkingArea.Width, screenWorkingArea.Height);
        }
        #endregion //Constructors

        #region Properties
        public Point MaxWindowSize
        {
            get { return _MainWindowRules.MaxControlSize; }
            // Each axis is clamped separately to the screen working area. Values smaller than the
            // screen pass through unchanged.
            set
            {
                Point maxSize = new Point();
                if (value.X <= _ScreenWorkingArea.X)
                    maxSize.X = value.X;
                else maxSize.X = _ScreenWorkingArea.X;
                if (value.Y <= _ScreenWorkingArea.Y)
                    maxSize.Y = value.Y;
                else maxSize.Y = _ScreenWorkingArea.Y;
                _MainWindowRules.MaxControlSize = maxSize;
            }
        }
        #endregion //Properties

        #region Methods
        /// <summary>
        /// Adjusts the locations of the controls and window (if necessary) to accomodate placement rules
        /// </summary>
        /// <returns></returns>
        public int AdjustWindow()
        {
            int returnValue = 0;
            Dictionary<int, Control> controls = new Dictionary<int, Control>();
            Dictionary<int, Control> borderControls = new Dictionary<int, Control>();
            Dictionary<int, int> controlLine = new Dictionary<int, int>();
            Point maxGrid = new Point();

            // Gathering the controls also lays out every nested container first, so child panels
            // already have their final sizes when this window places them.
            GetControlInfo(_ParentForm, true, ref controls, ref borderControls, ref maxGrid);
            
            Point curLocation = new Point();
            bool firstControl = false;
            int tabIndex = 0;
            LayoutRules lr = _MainWindowRules;
            
            for (int i = 0; i < controls.Count; i++)
            {
                while (!controls.ContainsKey(tabIndex)) tabIndex++;
                Control subCtrl = controls[tabIndex];
                if (!firstControl)
                {
                    // The first control starts one spacing in from the top-left corner, for
                    // example at (1,1) with the default spacing of 1.
                    curLocation.X = curLocation.Y = lr.ControlSpacing;
                    firstControl = true;
                }
                // The order matters here. The container is grown or the position wrapped first,
                // then the control is placed, and only then is its extent recorded in controlLine
                // for the controls after it.
                MakeControlFit(_ParentForm, true, ref curLocation, ref subCtrl, lr, controlLine, controls);
                MoveControl(lr, ref curLocation, ref subCtrl, controlLine, maxGrid);
                AdjustControlLine(lr, subCtrl, ref controlLine, ref curLocation, maxGrid);
                tabIndex++;
            }

           //Adjust border rectangles
            Control ctrl;
            foreach (Control border in borderControls.Values)
            {
                // A border rectangle outlines the control whose tab index is one higher. If no
                // visible control has that index, the rectangle keeps its size.
                if (!controls.TryGetValue(border.TabIndex + 1, out ctrl))
                    continue;
                Size borderSize = ctrl.Size;
                // The outline is 10 pixels larger than the control in each direction, for example
                // 100x20 becomes 110x30.
                borderSize.Height += 10;
                borderSize.Width += 10;
                border.Size = borderSize;
            }

            //re-size the main window if tool too small
            int max = 0;
            // controlLine maps a row or column offset to the far edge reached there. When key 0 is
            // absent the scan starts at 1 and is extended by one so it covers the same number of
            // keys. Keys beyond Count are never visited.
            for (int i = (controlLine.ContainsKey(0) ? 0 : 1), listCount = controlLine.Count + (controlLine.ContainsKey(0) ? 0 : 1); i < listCount; i++)
            {
                if (controlLine.ContainsKey(i) && controlLine[i] > max) max = controlLine[i];
            }
            if (_MainWindowRules != null)
            {
                Size wndSize = _ParentForm.ClientSize;
                // Only the axis that controls stack along is set to the largest far edge, inside
                // the window's border and title bar; the other dimension keeps its size.
                if (_MainWindowRules.ControlOrder == eControlOrder.Columns)
                    wndSize.Width = max;
                else wndSize.Height = max;
                _ParentForm.ClientSize = wndSize;
            }
            
            return returnValue;
        }
        /// <summary>
        /// Sets specific layout rules for a group of controls
        /// </summary>
        /// <param name="tabIndex"></param>
        /// <param name="co"></param>
        /// <param name="cp"></param>
        /// <param name="controlSpacing"></param>
        /// <param name="maxControlSize"></param>
        /// <param name="tieControls"></param>
        public void SetGroupControlRules(int tabIndex, eControlOrder co, eControlPlacement cp, 
            int controlSpacing, Point maxControlSize, bool tieControls)
        {
            // The first rules registered for a tab index win. Later calls for the same index are
            // ignored and do not replace them.
            if (!this._ControlLayoutRulesDictionary.ContainsKey(tabIndex))
            {
                LayoutRules lr = new LayoutRules(co, cp, controlSpacing, tabIndex, maxControlSize, tieControls);
                this._ControlLayoutRulesDictionary.Add(tabIndex, lr);                
            }
        }
        /// <summary>
        /// Sets layout options for the main window
        /// </summary>
        /// <remarks>Also must set the "window's" max control size</remarks>
        /// <param name="co"></param>
        /// <param name="cp"></param>
        /// <param name="controlSpacing"></param>
        /// <param name="tieControls"></param>
        public void SetMainWindowRules(eControlOrder co, eControlPlacement cp,
            int controlSpacing, bool tieControls)
        {
            // MaxControlSize is left unchanged here. It comes from the screen working area or from
            // MaxWindowSize.
            _MainWindowRules.ControlOrder = co;
            _MainWindowRules.ControlPlacement = cp;
            _MainWindowRules.ControlSpacing = controlSpacing;
            _MainWindowRules.TieControlsToLabel = tieControls;
        }
        /// <summary>
        /// Adjusts the locations of the controls and window (if necessary) to accomodate placement rules
        /// </summary>
        /// <param name="mainContainer"></param>
        /// <returns></returns>
        protected int AdjustControlsInContainer(Control mainContainer)
        {
            int returnValue = 0;
            Dictionary<int, Control> controls = new Dictionary<int, Control>();
            Dictionary<int, Control> borderControls = new Dictionary<int, Control>();
            Dictionary<int, int> controlLine = new Dictionary<int, int>();
            Point maxGrid = new Point();

            GetControlInfo(mainContainer, false, ref controls, ref borderControls, ref maxGrid);

            Point curLocation = new Point();
            bool firstControl = false;
            int tabIndex = 0;
            LayoutRules lr = null;
            
            for (int i = 0; i < controls.Count; i++)
            {
                while (!controls.ContainsKey(tabIndex)) tabIndex++;
                Control subCtrl = controls[tabIndex];
                // A container with no visible controls never enters this loop, so lr stays null
                // and the container is not resized.
                // Rules are looked up by the child's own tab index, then by the container's tab
                // index, and finally fall back to the window rules.
                lr = GetControlRules(tabIndex, mainContainer.TabIndex);
                if (!firstControl)
                {
                    curLocation.X = curLocation.Y = lr.ControlSpacing;
                    firstControl = true;
                }
                MakeControlFit(mainContainer, false, ref curLocation, ref subCtrl, lr, controlLine, controls);
                MoveControl(lr, ref curLocation, ref subCtrl, controlLine, maxGrid);
                AdjustControlLine(lr, subCtrl, ref controlLine, ref curLocation, maxGrid);
                tabIndex++;
            }

             //Adjust border rectangles
            Control ctrl;
            foreach (Control border in borderControls.Values)
            {
                if (!controls.TryGetValue(border.TabIndex + 1, out ctrl))
                    continue;
                Size borderSize = ctrl.Size;
                borderSize.Height += 10;
                borderSize.Width += 10;
                border.Size = borderSize;
            }

            //re-size the main window if tool too small
            int max = 0;
            // This scan uses keys 0 through Count inclusive, unlike the one in AdjustWindow, and
            // it also ignores any larger offsets.
            for (int i = 0; i <= controlLine.Count; i++)
            {
                if (controlLine.ContainsKey(i) && controlLine[i] > max) max = controlLine[i];
            }

            if (lr != null)
            {
                Size wndSize = mainContainer.Size;
                if (lr.ControlOrder == eControlOrder.Columns)
                    wndSize.Width = max;
                else wndSize.Height = max;
                mainContainer.Size = wndSize;
            }

            return returnValue;
        }
        /// <summary>
        /// Records the line taken by the control just placed and moves past it
        /// </summary>
        /// <remarks>Each offset along the stacking axis that the control and one spacing after it
        /// cover keeps the farthest edge reached there plus one spacing. Centered placement takes
        /// the whole maxGrid cell.</remarks>
        /// <param name="lr"></param>
        /// <param name="subCtrl"></param>
        /// <param name="controlLine"></param>
        /// <param name="curLocation"></param>
        /// <param name="maxGrid"></param>
        protected void AdjustControlLine(LayoutRules lr, Control subCtrl, ref Dictionary<int, int> controlLine,
            ref Point curLocation, Point maxGrid)
        {
            Size cell = (lr.ControlPlacement == eControlPlacement.Centered) ? new Size(maxGrid) : subCtrl.Size;
            bool columns = (lr.ControlOrder == eControlOrder.Columns);
            int leading = columns ? curLocation.Y : curLocation.X;
            int trailing = leading + (columns ? cell.Height : cell.Width);
            int farEdge = (columns ? curLocation.X + cell.Width : curLocation.Y + cell.Height) + lr.ControlSpacing;
            for (int i = leading; i < trailing + lr.ControlSpacing; i++)
            {
                if (!controlLine.ContainsKey(i) || controlLine[i] < farEdge) controlLine[i] = farEdge;
            }
            if (columns) curLocation.Y = trailing + lr.ControlSpacing;
            else curLocation.X = trailing + lr.ControlSpacing;
        }
        /// <summary>
        /// gathers a list of controls and sizes
        /// </summary>
        /// <param name="mainContainer"></param>
        /// <param name="isWindow"></param>
        /// <param name="controls"></param>
        /// <param name="borderControls"></param>
        /// <param name="maxGrid"></param>
        /// <returns></returns>
        protected int GetControlInfo(object mainContainer, bool isWindow, ref Dictionary<int, Control> controls,
            ref Dictionary<int, Control> borderControls, ref Point maxGrid)
        {
            int returnValue = 0;
            Control.ControlCollection mainControls;
            // When isWindow is true, mainContainer must be a Form, otherwise the cast throws.
            if (isWindow)
                mainControls = ((Form)mainContainer).Controls;
            else mainControls = ((Control)mainContainer).Controls;

            foreach (Control c in mainControls)
            {
                // Hidden controls are neither placed nor counted toward the grid cell size.
                if (c.Visible)
                {
                    // A second control with a tab index already taken is left out.
                    if (!controls.ContainsKey(c.TabIndex))
                        controls.Add(c.TabIndex, c);

                    //recurseively set child containers rules
                    if (c.Controls.Count > 0 && IsValidContainerControl(c))
                        returnValue = AdjustControlsInContainer(c);

                    //if a rectangle, it is an outline around the control above it
                    if (c is RectangleGC && !borderControls.ContainsKey(c.TabIndex))
                        borderControls.Add(c.TabIndex, c);

                    //get max size of controls
                    if (c.Width > maxGrid.X) maxGrid.X = c.Width;
                    // maxGrid is the largest width and the largest height taken separately, and it
                    // becomes the cell size for Centered placement.
                    if (c.Height > maxGrid.Y) maxGrid.Y = c.Height;
                }
            }
            return returnValue;
        }
        /// <summary>
        /// attempts to find control rules by control's tab index, then by parent's 
        /// index, then by window rules
        /// </summary>
        /// <param name="controlTabIndex"></param>
        /// <param name="parentTabIndex"></param>
        /// <returns></returns>
        protected LayoutRules GetControlRules(int controlTabIndex, int parentTabIndex)
        {
            LayoutRules lr;
            if (this._ControlLayoutRulesDictionary.ContainsKey(controlTabIndex))
                lr = this._ControlLayoutRulesDictionary[controlTabIndex];
            else if (this._ControlLayoutRulesDictionary.ContainsKey(parentTabIndex))
                lr = this._ControlLayoutRulesDictionary[parentTabIndex];
            else lr = this._MainWindowRules;
            return lr;
        }
        /// <summary>
        /// Grow window/parent control to fit controls
        /// </summary>
        /// <param name="lr"></param>
        /// <param name="curLocation"></param>
        /// <param name="mainContainer"></param>
        /// <param name="isWindow"></param>
        /// <param name="subCtrlSize"></param>
        /// <param name="controlLine"></param>
        protected void GrowWindow(LayoutRules lr, ref Point curLocation, object mainContainer, 
            bool isWindow, Size subCtrlSize, Dictionary<int, int> controlLine)
        {
            int maxControlSize = 0;
            Size mainSize, wndSize;
           
            if (isWindow)
            {
                mainSize = ((Form)mainContainer).ClientSize;
            }
            else  mainSize = ((Control)mainContainer).Size;
            
            if (lr.ControlOrder == eControlOrder.Columns)
            {
                if (controlLine.Count > 0)
                {
                    // Offsets from the spacing up to the control's height that nothing has reached
                    // yet are skipped.
                    for (int i = lr.ControlSpacing; i <= subCtrlSize.Height; i++)
                    {
                        if (controlLine.ContainsKey(i) && maxControlSize < controlLine[i]) maxControlSize = controlLine[i];
                    }
                }
                else maxControlSize = 0;
                wndSize = mainSize;
                // This amounts to setting the width to maxControlSize. Adding the control's width
                // and spacing on both sides then gives, for example, 200 + 80 + 2 = 282.
                wndSize.Width -= mainSize.Width - maxControlSize;
                wndSize.Width += subCtrlSize.Width + (lr.ControlSpacing * 2);
                // The control starts a new column just past the farthest edge found.
                curLocation.X = (maxControlSize + lr.ControlSpacing);
                curLocation.Y = lr.ControlSpacing;
            }
            else
            { 
                for (int i = lr.ControlSpacing; i <= subCtrlSize.Width; i++)
                {
                    if (controlLine.ContainsKey(i) && maxControlSize < controlLine[i]) maxControlSize = controlLine[i];
                }
                wndSize = mainSize;
                // Like the column case, this sets the height to the farthest edge reached plus the
                // control's height plus two spacings.
                wndSize.Height -= mainSize.Height - maxControlSize;
                wndSize.Height += subCtrlSize.Height + (lr.ControlSpacing * 2);
                curLocation.X = lr.ControlSpacing;
                curLocation.Y = (maxControlSize + lr.ControlSpacing);
            }

            if (isWindow)  ((Form)mainContainer).ClientSize = wndSize;
            else  ((Control)mainContainer).Size = wndSize;
        }
        /// <summary>
        /// Attempts to place control at the top of the next column
        /// </summary>
        /// <param name="mainSize"></param>
        /// <param name="curLocation"></param>
        /// <param name="ctrlSize"></param>
        /// <param name="lr"></param>
        /// <param name="controlLine"></param>
        /// <param name="mainContainer"></param>
        /// <param name="isWindow"></param>
        protected void HandleTooTall(Size mainSize, ref Point curLocation, Size ctrlSize, 
            LayoutRules lr, Dictionary<int, int> controlLine, object mainContainer, bool isWindow)
        {
            // A new column is used only if at least two more control widths plus two spacings
            // remain to the right. Otherwise the container is grown.
            if (mainSize.Width - curLocation.X - (ctrlSize.Width * 2) - (lr.ControlSpacing * 2) > 0)
            {
                // This reads the edge stored at the first offset; with nothing placed yet the
                // control stays at the first column.
                if (controlLine.Count > 0)
                    curLocation.X = controlLine[lr.ControlSpacing];
                else curLocation.X = lr.ControlSpacing;
                curLocation.Y = lr.ControlSpacing;
            }
            else
            {
                GrowWindow(lr, ref curLocation, mainContainer, isWindow, ctrlSize, controlLine);
            }
        }
        /// <summary>
        /// Attempts to place control at the next row of controls
        /// </summary>
        /// <param name="mainSize"></param>
        /// <param name="curLocation"></param>
        /// <param name="ctrlSize"></param>
        /// <param name="lr"></param>
        /// <param name="controlLine"></param>
        /// <param name="mainContainer"></param>
        /// <param name="isWindow"></param>
        protected void HandleTooWide(Size mainSize, ref Point curLocation, Size ctrlSize, 
            LayoutRules lr, Dictionary<int, int> controlLine, object mainContainer, bool isWindow)
        {
            // This is the row equivalent: there must be room for two more control heights plus two
            // spacings below, or the container is grown.
            if (mainSize.Height - curLocation.Y - (ctrlSize.Height*2) - (lr.ControlSpacing*2) > 0)
            {
                curLocation.X = lr.ControlSpacing;
                if (controlLine.Count > 0)
                    curLocation.Y = controlLine[lr.ControlSpacing];
                else curLocation.Y = lr.ControlSpacing;
            }
            else GrowWindow(lr, ref curLocation, mainContainer, isWindow, ctrlSize, controlLine);
        }
        /// <summary>
        /// Identifies whether the control should be checked for controls
        /// </summary>
        /// <param name="ctrl"></param>
        /// <returns></returns>
        protected bool IsValidContainerControl(Control ctrl)
        {
            bool returnValue = true;

            // These editor controls have internal child controls that must not be laid out as if
            // they were containers.
            if (ctrl is HProLabel || ctrl is HProComboBox || ctrl is HProSpinner || ctrl is HProTextBox)
                returnValue = false;

            return returnValue;
        }
        /// <summary>
        /// Grows parent to accomodate control, if necessary
        /// </summary>
        /// <param name="mainContainer"></param>
        /// <param name="isWindow"></param>
        /// <param name="curLocation"></param>
        /// <param name="subCtrl"></param>
        /// <param name="lr"></param>
        /// <param name="controlLine"></param>
        /// <param name="controls"></param>
        protected void MakeControlFit(object mainContainer, bool isWindow, ref Point curLocation, ref Control subCtrl, 
            LayoutRules lr, Dictionary<int, int> controlLine, Dictionary<int, Control> controls)
        {
            eControlSize checkSize = eControlSize.JustRight;
            Size mainSize;
            
            if (isWindow)
                mainSize = ((Form)mainContainer).ClientSize;
            else mainSize = ((Control)mainContainer).Size;
            
            if(!_PlacedBorder)
                checkSize = WillControlsFit(mainSize, curLocation, subCtrl.Size, lr);

            // The values are flags; a control that overflows both ways is the combined value 0x03,
            // and only growing the container handles both.
            if (checkSize == (eControlSize.TooTall | eControlSize.TooWide)) //parent too tall and too wide
            {
                GrowWindow(lr, ref curLocation, mainContainer, isWindow, subCtrl.Size, controlLine);
            }
            else if (checkSize == eControlSize.TooTall) //parent too tall
            {
                HandleTooTall(mainSize, ref curLocation, subCtrl.Size, lr, controlLine, mainContainer, isWindow);
            }
            else if (checkSize == eControlSize.TooWide) //parent too wide
            {
                HandleTooWide(mainSize, ref curLocation, subCtrl.Size, lr, controlLine, mainContainer, isWindow);
            }    
            else if (subCtrl is HProLabel && lr.TieControlsToLabel)
            {
                int cTabIdx = 0;
                Size combinedSize = subCtrl.Size;
                bool foundControl = false;
                for (int i = 0; i < controls.Count; i++)
                {
                    while (!controls.ContainsKey(cTabIdx)) cTabIdx++;
                    // Controls up to and including the label are skipped. The loop counter still
                    // advances on each skip, so fewer of the later controls are examined.
                    if (cTabIdx <= subCtrl.TabIndex) cTabIdx++;
                    else
                    {
                        // The group ends at the next label, but only after at least one non-label
                        // control has been taken in.
                        if (controls[cTabIdx] is HProLabel && foundControl)
                            break;
                        if (!foundControl && !(controls[cTabIdx] is HProLabel)) 
                            foundControl = true;
                        // In columns, the group stacks down: its width is the widest member and
                        // its heights add up. In rows, the reverse applies.
                        if (lr.ControlOrder == eControlOrder.Columns)
                        {
                            if (combinedSize.Width < controls[cTabIdx].Size.Width)
                            {
                                Size controlSize = controls[cTabIdx].Size;
                                combinedSize.Width = controlSize.Width;
                            }
                            combinedSize.Height = combinedSize.Height + controls[cTabIdx].Size.Height;
                        }
                        else
                        {
                            if (combinedSize.Height < controls[cTabIdx].Size.Height)
                            {
                                Size controlSize = controls[cTabIdx].Size;
                                combinedSize.Height = controlSize.Height;
                            }
                            combinedSize.Width = combinedSize.Width + controls[cTabIdx].Size.Width;
                        }
                        cTabIdx++;
                    }
                }
                checkSize = WillControlsFit(mainSize, curLocation, combinedSize, lr);

                if (checkSize == (eControlSize.TooTall | eControlSize.TooWide)) //parent too tall and too wide
                {
                    GrowWindow(lr, ref curLocation, mainContainer, isWindow, combinedSize, controlLine);
                }
                else if (checkSize == eControlSize.TooTall) //parent too tall
                {
                    HandleTooTall(mainSize, ref curLocation, combinedSize, lr, controlLine, mainContainer, isWindow);
                }
                else if (checkSize == eControlSize.TooWide) //parent too wide
                {
                    HandleTooWide(mainSize, ref curLocation, combinedSize, lr, controlLine, mainContainer, isWindow);
                }
            }
            
        }
        /// <summary>
        /// Moves the control toward either the side and top of the parent (columns) or the top and
        /// side (rows)
        /// </summary>
        /// <param name="lr"></param>
        /// <param name="curLocation"></param>
        /// <param name="subCtrl"></param>
        /// <param name="controlLine"></param>
        /// <param name="maxGrid"></param>
        protected void MoveControl(LayoutRules lr, ref Point curLocation, ref Control subCtrl, Dictionary<int, int> controlLine,
            Point maxGrid)
        {
            int min, len, maxControlSizeInLine, i;
            // In Skewed placement, each control is pushed past the farthest edge that earlier
            // controls reached over the span it occupies.
            if (lr.ControlPlacement == eControlPlacement.Skewed)
            {
                if (!_PlacedBorder)
                {
                    if (lr.ControlOrder == eControlOrder.Columns)
                    {
                        min = curLocation.Y; len = subCtrl.Size.Height; maxControlSizeInLine = curLocation.X;
                    }
                    else
                    {
                        min = curLocation.X; len = subCtrl.Size.Width; maxControlSizeInLine = curLocation.Y;
                    }
                    for (i = min; i < (min + len); i++)
                    {
                        if (controlLine.ContainsKey(i) && controlLine[i] > maxControlSizeInLine)
                            maxControlSizeInLine = controlLine[i];
                    }
                    if (lr.ControlOrder == eControlOrder.Columns)
                        curLocation.X = maxControlSizeInLine;
                    else curLocation.Y = maxControlSizeInLine;
                } 
                subCtrl.Location = curLocation;
            }
            else  // eControlPlacement.Centered
            {
                // In Centered placement, the control is centred in a cell the size of maxGrid. For
                // example, a 60x20 control in a 100x30 cell is offset by (20,5).
                Point ctrlLocation = new Point(curLocation.X + (maxGrid.X - subCtrl.Size.Width) / 2,
                                               curLocation.Y + (maxGrid.Y - subCtrl.Size.Height) / 2);
                subCtrl.Location = ctrlLocation;
            }
        }
        /// <summary>Identifies whether controls will fit in parent's current size</summary>
        /// <param name="mainSize"></param>
        /// <param name="curLocation"></param>
        /// <param name="controlSize"></param>
        /// <param name="lr"></param>
        /// <returns></returns>
        protected eControlSize WillControlsFit(Size mainSize, Point curLocation, Size controlSize, 
            LayoutRules lr)
        {
            eControlSize controlSizeCheck = eControlSize.JustRight;
            // Each overflow check leaves one spacing as a margin at the far edge.
            if (mainSize.Height - curLocation.Y - controlSize.Height - lr.ControlSpacing < 0)
                controlSizeCheck |= eControlSize.TooTall;
            if (mainSize.Width - curLocation.X - controlSize.Width - lr.ControlSpacing < 0)
                controlSizeCheck |= eControlSize.TooWide;
            return controlSizeCheck;
        }
        #endregion //Methods       
    }
}
