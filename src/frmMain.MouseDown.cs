/*
 * Handles a press on the main picture box and decides which single action it starts. It also
 * builds a 4K demo image with a tiled watermark. The Show Areas button is checked first, and then
 * only the left button counts. After that the press goes one of three ways: G3000 overlays and
 * drag zones when not calibrating, calibration-mode select, move and resize targets, or
 * normal-mode overlay clicks and trim drags. The checks run in priority order and most of them
 * return on the first hit. The handler only sets drag flags and records start points, offsets and
 * sizes; it never clears a drag flag.
 */
using HidSharp;
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Management;
using System.Windows.Forms;

namespace SimConnect3
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Draws bg stretched onto a new 3840x2160 ARGB bitmap and returns it, so the caller owns
        /// the bitmap and must dispose it. A positive alphaByte adds a rotated white "DEMO" tiling
        /// at that opacity; zero or a negative value returns the plain stretched background.
        /// </summary>
        Bitmap BuildDemoComposite(System.Drawing.Image bg, int alphaByte)
        {
            // The size is fixed whatever bg's size is, so bg is scaled to fill the frame without
            // keeping its aspect ratio.
            var comp = new Bitmap(3840, 2160, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            using var g = Graphics.FromImage(comp);
            g.DrawImage(bg, new Rectangle(0, 0, 3840, 2160));
            if (alphaByte > 0)
            {
                using var font = new Font("Segoe UI", 90f, FontStyle.Bold);
                // Color.FromArgb throws for an alpha outside 0-255, so alphaByte must stay in that
                // range when it is positive.
                using var wm = new SolidBrush(Color.FromArgb(alphaByte, 255, 255, 255));
                // Saving the graphics state lets the -30 degree rotation be undone after tiling,
                // so nothing drawn later inherits it.
                var st = g.Save();
                g.RotateTransform(-30f);
                // The loops run in rotated coordinates, so they reach well past the canvas to
                // cover its corners after rotation. The rows are 340 apart from -2000 to below
                // 4500, which gives 20 rows. The columns are 620 apart from -2500 to below 6500,
                // which gives 15 columns, so 300 strings are drawn.
                for (int wy = -2000; wy < 4500; wy += 340)
                    for (int wx = -2500; wx < 6500; wx += 620)
                        g.DrawString("DEMO", font, wm, wx, wy);
                g.Restore(st);
            }
            return comp;
        }


        void PbMain_MouseDown(object sender, MouseEventArgs e)    
        {
            #region SHOW AREAS BUTTON
            // Show Areas toggle button (draggable, bottom-right)
            if (e.Button == MouseButtons.Left)
            {
                // The 63x63 button grows by 25 px on every side, giving a 113x113 hit area. It is
                // tested before anything else, so it takes priority in every mode.
                var saBtn = new Rectangle(_showAreasBtnPos, new Size(63, 63));
                saBtn.Inflate(25, 25);
                if (saBtn.Contains(e.Location))
                {
                    // While calibrating, a press on the button starts moving it instead of
                    // toggling the area display.
                    if (calibrationMode)
                    {
                        _showAreasBtnDragging = true;
                        // Storing the grab offset keeps the same point of the button under the
                        // cursor while it moves.
                        _showAreasBtnDragOffset = new Point(e.X - _showAreasBtnPos.X, e.Y - _showAreasBtnPos.Y);
                    }
                    else
                    {
                        mainSurface.ShowAllAreas = !mainSurface.ShowAllAreas;
                        pbMain.Invalidate();
                    }
                    return;
                }
            }
            #endregion

            // Right and middle presses end here; every branch below assumes a left press.
            if (e.Button != MouseButtons.Left)
                return;

            // G3000 mode outside calibration is handled entirely in this block, which always
            // returns. None of the normal-mode handling further down runs for such a press.
            if (_g3000Active && !calibrationMode)
            {
                // Throttle quadrant handle drag - checked before the overlay click loop,
                // only while the quadrant is visible with the handle on the left rail.
                var thrH = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_THR_HANDLE");
                if (thrH != null && _thrQuadrantVisible && _thrHandleLeftRail
                    && thrH.Bounds.Contains(e.Location))
                {
                    // A negative value marks the rest position as not yet recorded. Only the first
                    // drag stores the handle's base Y, so later drags keep the original rest
                    // position.
                    if (_thrHandleDefaultY < 0) _thrHandleDefaultY = thrH.BasePos.Y;
                    _thrHandleDragging   = true;
                    // Only a vertical offset is kept, because the handle drag tracks Y alone.
                    _thrHandleDragOffsetY = e.Y - thrH.BasePos.Y;
                    return;
                }


                // Overlays are tested in list order and the first hit with a click action wins.
                // Throttle quadrant overlays are passed over while the quadrant is hidden, which
                // lets an overlay behind them take the press.
                foreach (var o in g3000OverlayImages)
                {
                    if (o.OnClick != null && o.Bounds.Contains(e.Location))
                    {
                        // Quadrant overlays only respond while the quadrant is visible.
                        if (o.Name.StartsWith("G3K_THR_") && !_thrQuadrantVisible) continue;
                        // This sets the end of the pressed-look window. For example, a
                        // PressVisualMs of 150 keeps the overlay drawn as pressed until 150 ms
                        // after now.
                        o.PressedUntilUtc = DateTime.UtcNow.AddMilliseconds(o.PressVisualMs);
                        o.OnClick();
                        MarkCommandSent();
                        pbMain.Invalidate();
                        return;
                    }
                }

                // The slider and trim zone tests do not return between them. A point inside more
                // than one zone starts each matching drag, each recording its own starting mouse
                // coordinate.
                if (g3kApSliderInputZone.Contains(e.Location))
                {
                    g3kApSliderDragging = true;
                    g3kApSliderLastMouseY = e.Y;
                }

                if (_g3kTrimZone.Contains(e.Location))
                {
                    _g3kTrimDragging = true; _g3kTrimLastMouseY = e.Y;
                    StartElevatorTrimActiveRead();
                }


                if (_g3kRudderTrimZone.Contains(e.Location))
                {
                    // The rudder trim drag records X rather than Y, matching its horizontal zone.
                    _g3kRudderTrimDragging = true; _g3kRudderTrimLastMouseX = e.X;
                    StartRudderTrimActiveRead();
                }


                return;
            }

            // -------- DRAG MODE --------
            if (calibrationMode)
            {
                // Export button
                if (calibExportBtnRect.Contains(e.Location))
                {
                    ExportCalibrationPositions(false);
                    return;
                }

                // Flaps indicator strip
                int calFlapsBaseY = 1594 + flapsIndYOffset;
                int calFlapsH = 250;
                var flapsStrip = new Rectangle(flapsIndX - 2, calFlapsBaseY - 2, 24, calFlapsH + 4);
                if (flapsStrip.Contains(e.Location))
                {
                    calibDragFlapsInd = true;
                    calibFlapsIndDragStart = e.Location;
                    // The original X and Y offset are kept alongside the press point, so the drag
                    // has fixed values to offset from.
                    calibFlapsIndStartX = flapsIndX;
                    calibFlapsIndStartYOff = flapsIndYOffset;
                    pbMain.Invalidate();
                    return;
                }
                // Trim indicator strip
                int calibTrimBaseY = 1537 + trimIndYOffset;
                // The trim strip uses the same scheme as the flaps strip: base Y 1537 plus the
                // offset, 459 px tall, padded to 463.
                int calibTrimH = 459;
                var trimStrip = new Rectangle(trimIndX - 2, calibTrimBaseY - 2, 24, calibTrimH + 4);
                if (trimStrip.Contains(e.Location))
                {
                    calibDragTrimInd = true;
                    calibTrimIndDragStart = e.Location;
                    calibTrimIndStartX = trimIndX;
                    calibTrimIndStartYOff = trimIndYOffset;
                    pbMain.Invalidate();
                    return;
                }
                // Trim zone
                var tzCalibRect = new Rectangle(trimZone.X - 2, trimZone.Y - 2, trimZone.Width + 4, trimZone.Height + 4);
                if (tzCalibRect.Contains(e.Location))
                {
                    calibDragTrimZone = true;
                    calibTrimZoneDragStart = e.Location;
                    // The zone's base coordinates are captured, not trimZone itself, so the drag
                    // moves the stored base position.
                    calibTrimZoneStartX = trimZoneBaseX;
                    calibTrimZoneStartY = trimZoneBaseY;
                    pbMain.Invalidate();
                    return;
                }
                // G3000-only calibration targets are tested before the shared rudder trim items,
                // buttons and overlays, so they win where they overlap.
                if (_g3000Active)
                {

                    // G3K AP slider
                    var sliderRect = new Rectangle(g3kApSliderZone.X - 2, g3kApSliderZone.Y - 2, g3kApSliderZone.Width + 4, g3kApSliderZone.Height + 4);
                    if (sliderRect.Contains(e.Location))
                    {
                        calibDragG3kApSlider = true;
                        calibG3kApSliderDragStart = e.Location;
                        calibG3kApSliderStartX = g3kApSliderBaseX;
                        calibG3kApSliderStartY = g3kApSliderBaseY;
                        pbMain.Invalidate();
                        return;
                    }
                    var inputRect = new Rectangle(g3kApSliderInputZone.X - 2, g3kApSliderInputZone.Y - 2, g3kApSliderInputZone.Width + 4, g3kApSliderInputZone.Height + 4);
                    if (inputRect.Contains(e.Location))
                    {
                        calibDragG3kApSliderInput = true;
                        calibG3kApSliderInputDragStart = e.Location;
                        calibG3kApSliderInputStartX = g3kApSliderInputBaseX;
                        calibG3kApSliderInputStartY = g3kApSliderInputBaseY;
                        pbMain.Invalidate();
                        return;
                    }
                    // This 8x8 square sits just inside the bottom-right corner of the level
                    // indicator. It is tested before the indicator body, so a press there resizes
                    // the indicator rather than moving it.
                    var apLvlCornerRect = new Rectangle(_apLvlIndRect.Right - 8, _apLvlIndRect.Bottom - 8, 8, 8);
                    if (apLvlCornerRect.Contains(e.Location))
                    {
                        _calibResizeApLvlInd = true;
                        _calibApLvlIndDragStart = e.Location;
                        _calibApLvlIndStartW = _apLvlIndW;
                        _calibApLvlIndStartH = _apLvlIndH;
                        pbMain.Invalidate();
                        return;
                    }
                    if (_apLvlIndRect.Contains(e.Location))
                    {
                        _calibDragApLvlInd = true;
                        _calibApLvlIndDragStart = e.Location;
                        _calibApLvlIndStartX = _apLvlIndBaseX;
                        _calibApLvlIndStartY = _apLvlIndBaseY;
                        pbMain.Invalidate();
                        return;
                    }

                    // The G3000 flaps strip starts at Y 450 plus its offset and is 21 px wide by
                    // 214 px tall, starting 2 px above and left of the indicator.
                    int calG3kFlapsBaseY = 450 + _g3kFlapsIndYOffset;
                    var g3kFlapsStrip = new Rectangle(_g3kFlapsIndX - 2, calG3kFlapsBaseY - 2, 21, 214);
                    if (g3kFlapsStrip.Contains(e.Location))
                    {
                        _calibDragG3kFlapsInd = true;
                        _calibG3kFlapsIndDragStart = e.Location;
                        _calibG3kFlapsIndStartX = _g3kFlapsIndX;
                        _calibG3kFlapsIndStartYOff = _g3kFlapsIndYOffset;
                        pbMain.Invalidate();
                        return;
                    }

                    // The trim indicator strip follows the trim zone. It begins at the zone's Y
                    // plus the indicator offset and is 21 px taller than the zone.
                    var g3kTrimStrip = new Rectangle(_g3kTrimIndX - 2, _g3kTrimZone.Y + _g3kTrimIndYOffset - 2, 21, _g3kTrimZone.Height + 21);
                    if (g3kTrimStrip.Contains(e.Location))
                    {
                        _calibDragG3kTrimInd = true;
                        _calibG3kTrimIndDragStart = e.Location;
                        _calibG3kTrimIndStartX = _g3kTrimIndX;
                        _calibG3kTrimIndStartYOff = _g3kTrimIndYOffset;
                        pbMain.Invalidate();
                        return;
                    }

                    // The 14x14 handle is centred on the trim zone's bottom-right corner. It is
                    // tested before the padded zone body that overlaps it, and only the starting
                    // height is recorded for the resize.
                    var g3kTrimResizeHandle = new Rectangle(_g3kTrimZone.Right - 7, _g3kTrimZone.Bottom - 7, 14, 14);
                    if (g3kTrimResizeHandle.Contains(e.Location))
                    {
                        _calibResizeG3kTrimZone = true;
                        _calibResizeG3kTrimZoneDragStart = e.Location;
                        _calibResizeG3kTrimZoneStartH = _g3kTrimZone.Height;
                        pbMain.Invalidate();
                        return;
                    }

                    var g3kTrimZoneRect = new Rectangle(_g3kTrimZone.X - 2, _g3kTrimZone.Y - 2, _g3kTrimZone.Width + 4, _g3kTrimZone.Height + 4);
                    if (g3kTrimZoneRect.Contains(e.Location))
                    {
                        _calibDragG3kTrimZone = true;
                        _calibG3kTrimZoneDragStart = e.Location;
                        _calibG3kTrimZoneStartX = _g3kTrimZoneBaseX;
                        _calibG3kTrimZoneStartY = _g3kTrimZoneBaseY;
                        pbMain.Invalidate();
                        return;
                    }

                    // G3K rudder trim indicator strip
                    int g3kRudderTrimIndW = _g3kRudderTrimZone.Width + 17;
                    var g3kRudderTrimStrip = new Rectangle(_g3kRudderTrimZone.X + _g3kRudderTrimIndXOffset - 2, _g3kRudderTrimIndY - 10, g3kRudderTrimIndW + 4, 20);
                    if (g3kRudderTrimStrip.Contains(e.Location))
                    {
                        _calibDragG3kRudderTrimInd = true;
                        _calibG3kRudderTrimIndDragStart = e.Location;
                        _calibG3kRudderTrimIndStartY = _g3kRudderTrimIndY;
                        _calibG3kRudderTrimIndStartXOff = _g3kRudderTrimIndXOffset;
                        pbMain.Invalidate();
                        return;
                    }
                    // G3K rudder trim zone resize handle
                    var g3kRudderTrimResizeHandle = new Rectangle(_g3kRudderTrimZone.Right - 7, _g3kRudderTrimZone.Bottom - 7, 14, 14);
                    if (g3kRudderTrimResizeHandle.Contains(e.Location))
                    {
                        _calibResizeG3kRudderTrimZone = true;
                        _calibResizeG3kRudderTrimZoneDragStart = e.Location;
                        _calibResizeG3kRudderTrimZoneStartW = _g3kRudderTrimZone.Width;
                        pbMain.Invalidate();
                        return;
                    }
                    var g3kRudderTrimZoneRect = new Rectangle(_g3kRudderTrimZone.X - 2, _g3kRudderTrimZone.Y - 2, _g3kRudderTrimZone.Width + 4, _g3kRudderTrimZone.Height + 4);
                    if (g3kRudderTrimZoneRect.Contains(e.Location))
                    {
                        _calibDragG3kRudderTrimZone = true;
                        _calibG3kRudderTrimZoneDragStart = e.Location;
                        _calibG3kRudderTrimZoneStartX = _g3kRudderTrimZoneBaseX;
                        _calibG3kRudderTrimZoneStartY = _g3kRudderTrimZoneBaseY;
                        pbMain.Invalidate();
                        return;
                    }
                }


                // Trim indicator (rudder) strip
                int rudderTrimStripLeft  = 2760 + rudderTrimIndXOffset;
                int rudderTrimStripRight = 3210 + rudderTrimIndXOffset;
                var rudderTrimStrip = new Rectangle(rudderTrimStripLeft - 2, rudderTrimIndY - 12, rudderTrimStripRight - rudderTrimStripLeft + 24, 24);
                if (rudderTrimStrip.Contains(e.Location))
                {
                    calibDragRudderTrimInd = true;
                    calibRudderTrimIndDragStart = e.Location;
                    calibRudderTrimIndStartY = rudderTrimIndY;
                    calibRudderTrimIndStartXOff = rudderTrimIndXOffset;
                    pbMain.Invalidate();
                    return;
                }
                // Rudder Trim zone
                var rTzCalibRect = new Rectangle(rudderTrimZone.X - 2, rudderTrimZone.Y - 2, rudderTrimZone.Width + 4, rudderTrimZone.Height + 4);
                if (rTzCalibRect.Contains(e.Location))
                {
                    calibDragRudderTrimZone = true;
                    calibRudderTrimZoneDragStart = e.Location;
                    calibRudderTrimZoneStartX = rudderTrimZoneBaseX;
                    calibRudderTrimZoneStartY = rudderTrimZoneBaseY;
                    pbMain.Invalidate();
                    return;
                }

                // Resize handle detection (bottom-right tri handle) - buttons first
                foreach (var b in mainSurface.Buttons.Where(b => b.Resizable && b.IsVisible()))
                {
                    if (b.ResizeHandle.Contains(e.Location))
                    {
                        // Selecting a button clears the triangle and overlay selections, so only
                        // one kind of item is selected at a time. The inline zoom box is hidden
                        // because it applies only to overlays.
                        calibResizeBtn = b;
                        calibSelectedBtn = b;
                        calibSelectedTri = null;
                        calibSelectedOverlay = null;
                        calibZoomBox.Visible = false;
                        calibResizeBtnStartW = b.W;
                        calibResizeBtnStartH = b.H;
                        calibResizeBtnStartMouseX = e.X;
                        calibResizeBtnStartMouseY = e.Y;
                        pbMain.Invalidate();
                        return;
                    }
                }
                // Overlays: resize handle first, then bounds - drag
                foreach (var ov in _g3000Active ? g3000OverlayImages : overlayImages)
                {
                    if (!ov.NoResize && ov.ResizeHandle.Contains(e.Location))
                    {
                        calibResizeOverlay = ov;
                        calibSelectedOverlay = ov;
                        calibSelectedBtn = null;
                        calibSelectedTri = null;
                        calibResizeStartWidth = ov.ZoomWidth;
                        calibResizeStartHeight = ov.ZoomHeight;
                        calibResizeStartMouseX = e.X;
                        calibResizeStartMouseY = e.Y;
                        // The zoom box shows the starting width truncated to a whole number. It
                        // sits 5 px right of the handle and takes focus so a value can be typed
                        // straight away.
                        calibZoomBox.Text = ((int)ov.ZoomWidth).ToString();
                        calibZoomBox.Location = new Point(ov.ResizeHandle.Right + 5, ov.ResizeHandle.Top);
                        calibZoomBox.Visible = true;
                        calibZoomBox.Focus();
                        pbMain.Invalidate();
                        return;
                    }
                    if (ov.Bounds.Contains(e.Location))
                    {
                        calibDragOverlay = ov;
                        calibSelectedOverlay = ov;
                        calibSelectedBtn = null;
                        calibSelectedTri = null;
                        calibOverlayDragOffset = new Point(e.X - ov.BasePos.X, e.Y - ov.BasePos.Y);
                        calibZoomBox.Visible = false;
                        pbMain.Invalidate();
                        return;
                    }
                }
                // Button hit test
                foreach (var b in mainSurface.Buttons.Where(b => b.IsVisible()))
                {
                    // Button bodies come after all overlays, so an overlay covering a button takes
                    // the press.
                    if (b.ClickRect.Contains(e.Location))
                    {
                        calibDragBtn = b;
                        calibDragOffset = new Point(e.X - b.BasePos.X, e.Y - b.BasePos.Y);
                        calibSelectedBtn = b;
                        calibSelectedTri = null;
                        calibSelectedOverlay = null;
                        calibZoomBox.Visible = false;
                        pbMain.Invalidate();
                        return;
                    }
                }
                // Triangle hit test
                foreach (var t in audioTriangles)
                {
                    // Rough hit zone of triangle
                    Rectangle hitZone = new Rectangle(t.BasePos.X - 15, t.BasePos.Y - 10, 30, 20);
                    if (hitZone.Contains(e.Location))
                    {
                        calibDragTri = t;
                        calibDragOffset = new Point(e.X - t.BasePos.X, e.Y - t.BasePos.Y);
                        calibSelectedTri = t;
                        calibSelectedBtn = null;
                        calibSelectedOverlay = null;
                        calibZoomBox.Visible = false;
                        pbMain.Invalidate();
                        return;
                    }
                }
                // Nothing hit - clear INI export selection and hide inline box
                calibSelectedBtn = null;
                calibSelectedTri = null;
                calibSelectedOverlay = null;
                calibZoomBox.Visible = false;
                pbMain.Invalidate();
                return;
            }
            // -------- NORMAL MODE --------
            else
            {
                if (_g3000Active)
                {
                    foreach (var o in g3000OverlayImages.Where(o => o.IsRound))
                    {
                        if (o.OnClick != null && o.Bounds.Contains(e.Location))
                        {
                            // As in the G3000 path above, the pressed look lasts PressVisualMs
                            // from now, and only the first round overlay hit runs.
                            o.PressedUntilUtc = DateTime.UtcNow.AddMilliseconds(o.PressVisualMs);
                            o.OnClick();
                            MarkCommandSent();
                            pbMain.Invalidate();
                            return;
                        }
                    }
                }
                foreach (var o in overlayImages)
                {
                    // A null OnClickEnabled counts as enabled, and a shown cover keeps the overlay
                    // under it from being pressed. Only the first matching overlay runs, and it
                    // stops the trim checks below.
                    if (o.OnClick != null && (o.OnClickEnabled?.Invoke() ?? true) && o.Bounds.Contains(e.Location) && !IsHiddenByActiveCover(o.Bounds))
                    {
                        o.OnClick();
                        MarkCommandSent();
                        return;
                    }
                }

                // The elevator, slider and rudder zone checks do not return between them, so
                // overlapping zones can start several drags from one press. The elevator drag
                // records Y, and the rudder drag records X.
                if (trimZone.Contains(e.Location))
                {
                    trimDragging = true;
                    trimLastMouseY = e.Y;
                    StartElevatorTrimActiveRead();
                }

                if (_g3000Active && g3kApSliderInputZone.Contains(e.Location))
                {
                    g3kApSliderDragging = true;
                    g3kApSliderLastMouseY = e.Y;
                }

                if (rudderTrimZone.Contains(e.Location))
                {
                    rudderTrimDragging = true;
                    rudderTrimLastMouseX = e.X;
                    StartRudderTrimActiveRead();
                }
                return;

            }
        }
    }
}
