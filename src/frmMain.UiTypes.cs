/*
 * Provides the main form's input and drawing helpers: it sends SimConnect client events for the
 * fuel selector, the autopilot wheel and starter release, and builds label rows for info panels.
 * UiSurface attaches to a PictureBox, hit-tests its UiButton list on mouse down, stamps each
 * pressed button's PressedUntilUtc and runs its OnClick. uiSurfaceTimer_Tick then polls
 * IsVisuallyPressed on buttons and overlay images, repainting only while a highlight deadline is
 * still in the future. OverlayImage positions from its top-left corner, while UiButton positions
 * from its centre. IsHiddenByCoverInList lets a surface skip drawing debug areas under visible
 * cover images.
 */
using Microsoft.FlightSimulator.SimConnect;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;


namespace SimConnect3
{
    public partial class frmMain : Form
    {
        private void SetFuelSelectorPosition3()
        {
            // Sends FUEL_SELECTOR_SET with data 3 to the user object at priority; the
            // null-conditional call does nothing while simconnect is null.
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.FUEL_SELECTOR_SET, 3, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        private void SetFuelSelectorPosition0()
        {
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.FUEL_SELECTOR_SET, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        private void G3kApWheelUp()
        {
            // Branch order matters: when _kap140State is nonzero and both _apVsHold and
            // _apFlcActive are 1, only the KAP140 event is sent. Wheel up pairs with SPD_DEC, and
            // G3kApWheelDown mirrors this with SPD_INC.
            if (_kap140State != 0 && _apVsHold == 1)
                simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.G3K_AP_KAP140_UP, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            else if (_kap140State != 0 && _apFlcActive == 1)
                simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.G3K_AP_SPD_DEC, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            else
            {
                // In the fallback case, two events go out for one wheel step: the vertical-speed
                // increment and the speed decrement.
                simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.G3K_AP_VS_VAR_INC, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.G3K_AP_SPD_DEC, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            }
            // The offset changes by 15 per step whichever event was sent, and it is never clamped
            // here, so repeated steps keep accumulating.
            _g3kApWheelOffset += 15f;
            pbMain.Invalidate();
        }

        private void G3kApWheelDown()
        {
            if (_kap140State != 0 && _apVsHold == 1)
                simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.G3K_AP_KAP140_DN, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            else if (_kap140State != 0 && _apFlcActive == 1)
                simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.G3K_AP_SPD_INC, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            else
            {
                simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.G3K_AP_VS_VAR_DEC, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.G3K_AP_SPD_INC, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            }
            _g3kApWheelOffset -= 15f;
            pbMain.Invalidate();
        }

        /// <summary>
        /// Checks each source of a timed highlight in turn, stopping early once one is found, and
        /// repaints only when something is still highlighted. Each break leaves only the inner
        /// loop, so remaining surfaces are still iterated but needRefresh stays true.
        /// </summary>
        private void uiSurfaceTimer_Tick(object? sender, EventArgs e)
        {
            DateTime now = DateTime.UtcNow;
            bool needRefresh = false;
            foreach (var surf in uiSurfaces)
                foreach (var b in surf.Buttons)
                    if (b.IsVisuallyPressed(now)) { needRefresh = true; break; }
            if (!needRefresh && _g3000Active)
                foreach (var img in g3000OverlayImages)
                    if (img.IsVisuallyPressed(now)) { needRefresh = true; break; }
            // The aileron trim indicator deadlines also keep repaints going until both have
            // passed, but only while _g3000Active is set.
            if (!needRefresh && _g3000Active && (now < _ailTrimIndLeftUntilUtc || now < _ailTrimIndRightUntilUtc))
                needRefresh = true;
            if (needRefresh)
            {
                foreach (var surf in uiSurfaces) surf.RefreshVisual();
                if (_g3000Active) pbMain.Invalidate();
            }
        }

        /// <summary>
        /// Fonts and colours handed to the row builders below by reference.
        /// </summary>
        private struct WelcomeFormRefs
        {
            public Font welcomeFont, welcomeBoldFont, welcomeItalicFont;
            public Color welcomeColor;
        }

        /// <summary>
        /// Fonts and colour for BuildFlightEndRunRow.
        /// </summary>
        private struct FlightEndFormRefs
        {
            public Font endedFont, endedBoldFont;
            public Color endedColor;
        }

        /// <summary>
        /// Fonts and colour shared by BuildFlightStatsRow and BuildFlightStatsLine.
        /// </summary>
        private struct FlightDataFormRefs
        {
            public Font bodyFont, bodyBoldFont;
            public Color bodyColor;
        }

        /// <summary>
        /// Target rectangle passed to IsHiddenByCoverInList.
        /// </summary>
        private struct CoverCheckRefs
        {
            public Rectangle bounds;
        }

        /// <summary>
        /// Builds one non-wrapping row with one auto-sized label per segment, in segment order. For
        /// example, [("Hello ", Regular), ("pilot", Bold)] gives two labels, the second in the bold
        /// font. The Font objects are shared, not cloned, so disposing them in the refs affects
        /// every label built from them.
        /// </summary>
        private static FlowLayoutPanel BuildWelcomeLine(
            int marginBottom,
            (string Text, FontStyle Style)[] segments,
            ref WelcomeFormRefs b)
        {
            FlowLayoutPanel row = new()
            {
                FlowDirection = FlowDirection.LeftToRight,
                WrapContents = false,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Margin = new Padding(0, 0, 0, marginBottom)
            };
            foreach ((string text, FontStyle style) in segments)
            {
                // The match is exact, so a combined style such as Bold | Italic falls to the
                // regular font.
                Font? f = style switch
                {
                    FontStyle.Italic => b.welcomeItalicFont,
                    FontStyle.Bold => b.welcomeBoldFont,
                    _ => b.welcomeFont,
                };
                row.Controls.Add(new Label
                {
                    Text = text,
                    AutoSize = true,
                    Font = f,
                    ForeColor = b.welcomeColor,
                    Margin = Padding.Empty
                });
            }
            return row;
        }

        /// <summary>
        /// Same row layout as BuildWelcomeLine, but each segment picks only between the bold and
        /// regular ended font. An empty segments array returns an empty auto-sized row.
        /// </summary>
        private static FlowLayoutPanel BuildFlightEndRunRow(
            int marginBottom,
            (string Text, bool IsBold)[] segments,
            ref FlightEndFormRefs b)
        {
            FlowLayoutPanel row = new()
            {
                FlowDirection = FlowDirection.LeftToRight,
                WrapContents = false,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Margin = new Padding(0, 0, 0, marginBottom)
            };
            foreach ((string text, bool isBold) in segments)
            {
                row.Controls.Add(new Label
                {
                    Text = text,
                    AutoSize = true,
                    Font = isBold ? b.endedBoldFont : b.endedFont,
                    ForeColor = b.endedColor,
                    Margin = Padding.Empty
                });
            }
            return row;
        }

        /// <summary>
        /// Always produces exactly three labels (regular, bold, regular); an empty string still
        /// adds its label to the row.
        /// </summary>
        private static FlowLayoutPanel BuildFlightStatsRow(string before, string bold, string after, int marginBottom, ref FlightDataFormRefs b)
        {
            FlowLayoutPanel row = new()
            {
                FlowDirection = FlowDirection.LeftToRight,
                WrapContents = false,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Margin = new Padding(0, 0, 0, marginBottom)
            };

            row.Controls.Add(new Label
            {
                Text = before,
                AutoSize = true,
                Font = b.bodyFont,
                ForeColor = b.bodyColor,
                Margin = Padding.Empty
            });
            row.Controls.Add(new Label
            {
                Text = bold,
                AutoSize = true,
                Font = b.bodyBoldFont,
                ForeColor = b.bodyColor,
                Margin = Padding.Empty
            });
            row.Controls.Add(new Label
            {
                Text = after,
                AutoSize = true,
                Font = b.bodyFont,
                ForeColor = b.bodyColor,
                Margin = Padding.Empty
            });

            return row;
        }

        /// <summary>
        /// Single regular-font label; unlike the row builders, it also takes a top margin.
        /// </summary>
        private static Label BuildFlightStatsLine(string text, int marginTop, int marginBottom, ref FlightDataFormRefs b)
        {
            return new Label
            {
                Text = text,
                AutoSize = true,
                Font = b.bodyFont,
                ForeColor = b.bodyColor,
                Margin = new Padding(0, marginTop, 0, marginBottom)
            };
        }

        private void EndLtsTest()
        {
            // Writes 0.0 through the LtsTestWrite data definition to the user aircraft before
            // clearing the local flag.
            simconnect?.SetDataOnSimObject(
                DEFINITIONS.LtsTestWrite,
                SimConnect.SIMCONNECT_OBJECT_ID_USER,
                SIMCONNECT_DATA_SET_FLAG.DEFAULT,
                new LtsTestWriteStruct { value = 0.0 });

            // The flag and the repaint are updated even when simconnect is null and nothing was
            // written.
            _ltsTestActive = false;
            pbMain.Invalidate();
        }

        private void RefreshMainPanel()
        {
            pbMain.Invalidate();
        }

        // Returns true if any visible cover image (other than the SE selector cover)
        // covers at least half the area of the given bounds.
        private static bool IsHiddenByCoverInList(List<OverlayImage> list, ref CoverCheckRefs b)
        {
            foreach (var o in list)
            {
                // Name matching is ordinal and case-sensitive, so only names containing uppercase
                // "COVER" are considered.
                if (!o.Name.Contains("COVER"))
                    continue;
                if (o.Name == "SW_SE_SELECTOR_COVER")
                    continue;
                // A cover with no ShowWhen counts as not shown and is skipped.
                if (!(o.ShowWhen?.Invoke() ?? false))
                    continue;
                var intersection = Rectangle.Intersect(o.Bounds, b.bounds);
                // Compares twice the overlap area with the target area, using long to avoid int
                // overflow. Example: bounds 40x20 (800) and overlap 20x20 (400) give 800 >= 800,
                // so the target is hidden. A zero-area target gives 0 >= 0 and counts as hidden by
                // any shown cover.
                if ((long)intersection.Width * intersection.Height * 2 >= (long)b.bounds.Width * b.bounds.Height)
                    return true;
            }
            return false;
        }

        private async Task ReleaseStarter1AfterDelay()
        {
            // Waits four seconds without blocking, then sends STARTER1_SET with 0. There is no
            // cancellation, and simconnect is read only after the delay.
            await Task.Delay(4000);
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.STARTER1_SET, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        private async Task ReleaseStarter2AfterDelay()
        {
            await Task.Delay(4000);
            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.STARTER2_SET, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        /// <summary>
        /// Clickable region described by its centre point BasePos plus width and height; the
        /// defaults come from BTN_CLICK_W and BTN_CLICK_H.
        /// </summary>
        sealed class UiButton
        {
            public string Name = "";
            public Point BasePos;
            public int W = BTN_CLICK_W;
            public int H = BTN_CLICK_H;

            public bool Resizable = false;

            public DateTime PressedUntilUtc = DateTime.MinValue;
            public int PressVisualMs = 120;
            public bool NoShadow = false;
            public bool IsRound = false;

            public Func<bool>? ShowWhen = null;

            /// <summary>
            /// Centres the rectangle on BasePos with integer division. Example: BasePos (100,50), W
            /// 40, H 20 gives (80,40,40,20).
            /// </summary>
            public Rectangle ClickRect =>
                new(BasePos.X - (W / 2), BasePos.Y - (H / 2), W, H);

            /// <summary>
            /// Shrinks each dimension by 15 and keeps it centred. Example: W 40 gives width 25 and
            /// X = 100 - 12 = 88. Sizes of 15 or less give zero or negative dimensions.
            /// </summary>
            public Rectangle ShadowRect =>
                new(BasePos.X - ((W - 15) / 2), BasePos.Y - ((H - 15) / 2), W - 15, H - 15);

            /// <summary>
            /// A 16x16 square starting 12px inside the bottom-right corner, so it sticks out 4px
            /// beyond ClickRect.
            /// </summary>
            public Rectangle ResizeHandle => Resizable
                ? new Rectangle(ClickRect.Right - 12, ClickRect.Bottom - 12, 16, 16)
                : Rectangle.Empty;

            public Action? OnClick = null;

            /// <summary>
            /// NoShadow turns off the highlight and also stops the tick timer from repainting for
            /// this button.
            /// </summary>
            public bool IsVisuallyPressed(DateTime now) => !NoShadow && now < PressedUntilUtc;

            public bool IsVisible() => ShowWhen == null || ShowWhen();
        }

        sealed class UiSurface
        {
            public PictureBox Pb;
            public List<UiButton> Buttons = new();

            // Return true to silently ignore mouse input on this surface.
            public Func<bool>? SuppressInput;

            // When this returns true, areas are not drawn even if ShowAllAreas is true.
            public Func<bool>? HideAreasWhenActive;

            // Returns true when a button's click area is covered and its area should not be drawn.
            public Func<Rectangle, bool>? IsHiddenByCover;

            // Optional coordinate transform applied to incoming mouse events before hit testing.
            public Func<Point, Point>? TransformMouse;

            public bool ShowAllAreas = false;

            public Action? OnAnyClick;

            /// <summary>
            /// Event handlers are attached here and never detached, so the surface lives as long as
            /// the PictureBox raises events.
            /// </summary>
            public UiSurface(PictureBox pb)
            {
                Pb = pb;
                pb.MouseDown += (s, e) => OnMouseDown(s, TranslateForSurface(e));
                pb.MouseMove += (s, e) => OnMouseMove(s, TranslateForSurface(e));
                pb.Paint += OnPaint;
            }

            private MouseEventArgs TranslateForSurface(MouseEventArgs e)
            {
                if (TransformMouse == null) return e;
                var p = TransformMouse(e.Location);
                // The rebuilt args keep the button, click count and wheel delta, and replace only
                // the location.
                return new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
            }

            void OnMouseDown(object? sender, MouseEventArgs e)
            {
                if (SuppressInput?.Invoke() == true) return;
                if (e.Button != MouseButtons.Left) return;

                // The first visible button in list order whose rectangle contains the point wins,
                // so list order decides priority between overlapping buttons.
                foreach (var b in Buttons)
                {
                    if (!b.IsVisible()) continue;
                    if (!b.ClickRect.Contains(e.Location)) continue;

                    // The highlight deadline is set before OnClick runs, so a click handler that
                    // changes visibility still leaves the highlight stamped.
                    b.PressedUntilUtc = DateTime.UtcNow.AddMilliseconds(b.PressVisualMs);

                    b.OnClick?.Invoke();
                    OnAnyClick?.Invoke();
                    Pb.Invalidate();
                    // Update paints synchronously, so the highlight shows before this handler
                    // returns.
                    Pb.Update();
                    return;
                }
            }

            void OnMouseMove(object? sender, MouseEventArgs e)
            {
                if (SuppressInput?.Invoke() == true) return;
                // Uses the same visibility and rectangle test as OnMouseDown, so the hand cursor
                // appears exactly where a click would register.
                bool anyHand = Buttons.Any(b => b.IsVisible() && b.ClickRect.Contains(e.Location));
                Pb.Cursor = anyHand ? Cursors.Hand : Cursors.Default;
            }

            void OnPaint(object? sender, PaintEventArgs e)
            {
                using var pressBrush = new SolidBrush(Color.FromArgb(90, Color.White));
                using var debugFill = new SolidBrush(Color.FromArgb(60, Color.Orange));
                using var debugPen = new Pen(Color.Orange, 2);

                DateTime now = DateTime.UtcNow;

                foreach (var b in Buttons)
                {
                    if (!b.IsVisible()) continue;

                    // When the debug overlay is drawn for a button, it replaces that button's
                    // press highlight because of the continue below.
                    if (ShowAllAreas
                        && !(HideAreasWhenActive?.Invoke() ?? false)
                        && !(IsHiddenByCover?.Invoke(b.ClickRect) ?? false))
                    {
                        if (b.IsRound)
                        {
                            e.Graphics.FillEllipse(debugFill, b.ClickRect);
                            e.Graphics.DrawEllipse(debugPen, b.ClickRect);
                        }
                        else
                        {
                            e.Graphics.FillRectangle(debugFill, b.ClickRect);
                            e.Graphics.DrawRectangle(debugPen, b.ClickRect);
                        }
                        continue;
                    }

                    if (!b.IsVisuallyPressed(now)) continue;

                    // Round buttons highlight the full ClickRect as an ellipse, and others fill a
                    // rounded path over the smaller ShadowRect.
                    if (b.IsRound)
                    {
                        e.Graphics.FillEllipse(pressBrush, b.ClickRect);
                    }
                    else
                    {
                        using var p = CreateRoundedRect(b.ShadowRect, BTN_RADIUS);
                        e.Graphics.FillPath(pressBrush, p);
                    }
                }
            }

            public void RefreshVisual() => Pb.Invalidate();
        }

        /// <summary>
        /// Named screen position with an activity test that reports inactive until IsActive is
        /// replaced.
        /// </summary>
        sealed class AudioTriangle
        {
            public string Name = "";
            public Point BasePos;

            public Func<bool> IsActive = () => false;
        }

        /// <summary>
        /// Image placed at top-left BasePos; ZoomWidth sets its width, and its height is either
        /// given or derived from the image's aspect ratio.
        /// </summary>
        sealed class OverlayImage
        {
            public string Name = "";
            public string TypeKey = "";
            public Point BasePos;
            public float ZoomWidth;
            public float ZoomHeight;
            public Image? Img;
            public int AnimOffsetY = 0;

            public bool IsRound = false;
            public bool NoResize = false;

            public DateTime PressedUntilUtc = DateTime.MinValue;
            public int PressVisualMs = 120;

            public Func<bool>? ShowWhen = null;
            public Action? OnClick = null;
            public Func<bool>? OnClickEnabled = null;

            /// <summary>
            /// Falls back to 1 when there is no image or it has zero height, so CalcH never divides
            /// by zero.
            /// </summary>
            public float AspectRatio => (Img != null && Img.Height > 0) ? (float)Img.Width / Img.Height : 1f;

            /// <summary>
            /// Example: a 200x100 image (ratio 2) with ZoomWidth 80 and no ZoomHeight gives a
            /// height of 40.
            /// </summary>
            private int CalcH => ZoomHeight > 0 ? (int)ZoomHeight : (int)(ZoomWidth / AspectRatio);

            public Rectangle Bounds => new(BasePos.X, BasePos.Y, (int)ZoomWidth, CalcH);

            public Rectangle ResizeHandle =>
                new(Bounds.Right - 12, Bounds.Bottom - 12, 16, 16);

            /// <summary>
            /// Only this rectangle includes AnimOffsetY; Bounds, ResizeHandle and the cover test
            /// use the unshifted position.
            /// </summary>
            public Rectangle AnimatedBounds => new(BasePos.X, BasePos.Y + AnimOffsetY, (int)ZoomWidth, CalcH);

            /// <summary>
            /// Unlike UiButton, there is no NoShadow switch, so every press within PressVisualMs
            /// counts as highlighted.
            /// </summary>
            public bool IsVisuallyPressed(DateTime now) => now < PressedUntilUtc;
        }
    }
}
