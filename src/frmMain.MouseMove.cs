/*
 * Handles mouse movement over the main picture box, pbMain, and acts on whichever drag or resize
 * flag the mouse-down code has set. The first state that matches wins, in this order: the
 * show-areas button drag, the throttle handle drag, then calibration-mode edits. Calibration mode
 * always returns, so the trim and autopilot controls run only outside it. The throttle handle
 * turns its screen position into SimConnect throttle, prop, fuel-valve and cutoff commands. The
 * trim wheels and the AP slider collect pixel movement into fixed-size steps, and each step
 * becomes one event sent through the Send*Tick helpers. Every event sent calls MarkCommandSent,
 * and most repaints are limited to one every 50 ms.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.FlightSimulator.SimConnect;

namespace SimConnect3
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Each branch reads fields set when the drag starts, usually a start value plus the mouse
        /// position at that moment. New positions come from that start plus the total mouse offset,
        /// so rounding does not build up over many move events.
        /// </summary>
        private void PbMain_MouseMove(object sender, MouseEventArgs e)
        {
            // ===== ShowAreasBtn 拖曳 =====
            if (_showAreasBtnDragging)
            {
                // The offset recorded at mouse-down keeps the grab point under the cursor, so the
                // button does not jump so its corner sits at the pointer.
                _showAreasBtnPos = new Point(e.X - _showAreasBtnDragOffset.X, e.Y - _showAreasBtnDragOffset.Y);
                pbMain.Invalidate();
                return;
            }

            // ===== THR Handle 拖曳（只允許 Y 軸）=====
            if (_thrHandleDragging)
            {
                // The handle is found by name on every move. If no overlay has that name, nothing
                // moves and nothing is sent, but the method still returns, so no other branch runs
                // during this drag.
                var thrHandle = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_THR_HANDLE");
                if (thrHandle != null)
                {
                    // Only Y follows the mouse. X stays at the handle's current BasePos.X.
                    int newY = e.Y - _thrHandleDragOffsetY;

                    // 限制活動範圍（左側軌道 375/250px，預設軌道 170/150px）
                    int minY, maxY;
                    // The two rails have different travel limits. The left rail is measured from
                    // _thrHandleLeftRailCenterY, 375 px up and 250 px down. The default rail is
                    // measured from _thrHandleDefaultY, which the calibration overlay drag
                    // updates, 170 px up and 150 px down.
                    if (_thrHandleLeftRail)
                    {
                        minY = _thrHandleLeftRailCenterY - 375;
                        maxY = _thrHandleLeftRailCenterY + 250;
                    }
                    else
                    {
                        minY = _thrHandleDefaultY - 170;
                        maxY = _thrHandleDefaultY + 150;
                    }
                    // Clamps Y into [minY, maxY]. For example, with a default Y of 400 the range
                    // is 230..550, so a raw 200 becomes 230.
                    newY = Math.Max(minY, Math.Min(maxY, newY));

                    // BasePos is written before any command is sent, so the later centre-distance
                    // check for low idle uses the clamped Y.
                    thrHandle.BasePos = new Point(thrHandle.BasePos.X, newY);

                    // Only the left rail sends a continuous throttle value. The default rail sends
                    // commands only when the handle enters its end zones or the low-idle zone
                    // below.
                    if (_thrHandleLeftRail)
                    {
                        // 左側軌道：依把手位置換算油門軸值
                        int pxAboveCenter = _thrHandleLeftRailCenterY - newY;
                        int axisVal;
                        // Above the centre, the 375 px span maps linearly onto -16383..16383. For
                        // example, 100 px above gives 100*32766/375 = 8737 after truncation, so
                        // the axis is -7646. Below the centre, the 250 px span maps onto
                        // -16383..-21350. For example, 100 px below gives -496700/250 = -1986, so
                        // the axis is -18369. The products are computed as long before the int
                        // cast.
                        if (pxAboveCenter >= 0)
                            axisVal = -16383 + (int)((long)pxAboveCenter * 32766 / 375);
                        else
                            axisVal = -16383 + (int)((long)pxAboveCenter * 4967 / 250);
                        // The clamp matches both mapping ends: 375 px up gives exactly 16383, and
                        // 250 px down gives -16383-4967 = -21350.
                        axisVal = Math.Max(-21350, Math.Min(16383, axisVal));

                        // A negative axisVal is passed as its two's-complement bit pattern through
                        // the uint cast. Throttle and prop pitch are sent again on every move
                        // while the left-rail drag lasts.
                        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AXIS_THROTTLE_SET, (uint)axisVal, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                        // 同步發送螺旋槳設定值 8250
                        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.PROP_PITCH_SET, 8250, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                        MarkCommandSent();
                    }

                    // On the default rail, the top 10 px of travel (minY..minY+10) sends throttle
                    // -11000 with prop pitch 0 and clears the taxi-prop and slider-follow flags.
                    // This happens again on every move event while the handle stays in that band.
                    if (!_thrHandleLeftRail && newY <= minY + 10)
                    {
                        _taxiPropActive = false;
                        _thrSliderFollow = false;
                        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AXIS_THROTTLE_SET, unchecked((uint)-11000), SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.PROP_PITCH_SET, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                        MarkCommandSent();
                    }
                    // The bottom 10 px of the default rail writes condition-lever cutoff 0 and
                    // sets engine 1's fuel valve to 0. Like the top band, it repeats on every move
                    // inside the band.
                    if (!_thrHandleLeftRail && newY >= maxY - 10)
                    {
                        _taxiPropActive = false;
                        _thrSliderFollow = false;
                        simconnect?.SetDataOnSimObject(DEFINITIONS.CondLeverCutoffWrite, SimConnect.SIMCONNECT_OBJECT_ID_USER, 0, new CondLeverCutoffStruct { value = 0 });
                        simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.SET_FUEL_VALVE_ENG1, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                        MarkCommandSent();
                    }

                    // ---- 把手中心接近 Low Idle 中心時，送出 cutoff=1 ----
                    var thrLowIdle = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_THR_LOWIDLE");
                    // The low-idle check is separate from the two end bands, so both can fire on
                    // the same move when they overlap. It needs the G3K_THR_LOWIDLE overlay to be
                    // present.
                    if (!_thrHandleLeftRail && thrLowIdle != null)
                    {
                        // Compares vertical centres, each being top Y plus half the bounds height,
                        // so handles and markers of different sizes still line up by their
                        // middles.
                        int handleCenter = newY + thrHandle.Bounds.Height / 2;
                        int lowIdleCenter = thrLowIdle.BasePos.Y + thrLowIdle.Bounds.Height / 2;
                        // A tolerance of 20 px either way means a 40 px window. There the code
                        // writes cutoff 1, opens fuel valve 1 and sends throttle -16383 and prop
                        // 0, all again on every move inside the window.
                        if (Math.Abs(handleCenter - lowIdleCenter) <= 20)
                        {
                            _taxiPropActive = false;
                            _thrSliderFollow = false;
                            simconnect?.SetDataOnSimObject(DEFINITIONS.CondLeverCutoffWrite, SimConnect.SIMCONNECT_OBJECT_ID_USER, 0, new CondLeverCutoffStruct { value = 1 });
                            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.SET_FUEL_VALVE_ENG1, 1, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.AXIS_THROTTLE_SET, unchecked((uint)-16383), SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                            simconnect?.TransmitClientEvent(0, SIMCONNECT_EVENTS.PROP_PITCH_SET, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                            MarkCommandSent();
                        }
                    }

                    // 拖曳時僅更新把手區域，50ms 節流
                    if ((DateTime.UtcNow - _lastThrHandleDragInvalidate).TotalMilliseconds >= 50)
                    {
                        // Repaints at most once every 50 ms. Moves between repaints still update
                        // BasePos and send commands, but the screen catches up only on the next
                        // allowed repaint.
                        _lastThrHandleDragInvalidate = DateTime.UtcNow;
                        // The dirty rectangle covers the whole rail from minY to maxY plus the
                        // handle height, with a 30 px margin on every side. That way both the old
                        // and new handle positions are redrawn wherever the handle was.
                        var inv = new Rectangle(thrHandle.BasePos.X - 30, minY - 30, thrHandle.Bounds.Width + 60, (maxY - minY) + thrHandle.Bounds.Height + 60);
                        pbMain.Invalidate(ToRealInvalidateRect(inv));
                    }
                }
                // Returning here keeps a throttle drag from also driving calibration edits or the
                // trim and AP controls.
                return;
            }

            // Inside calibration mode, the checks run in a fixed order, and the first active flag
            // handles the move. If two flags were ever set together, only the earlier one in this
            // list would respond.
            if (calibrationMode)
            {
                // 襟翼指示器拖拉（需在 TRIM 指示器檢查前處理）
                if (calibDragFlapsInd)
                {
                    // The new X is the indicator's X at drag start plus the mouse's horizontal
                    // travel since then. The Y offset is worked out the same way, so the indicator
                    // moves exactly with the cursor.
                    flapsIndX = calibFlapsIndStartX + (e.X - calibFlapsIndDragStart.X);
                    flapsIndYOffset = calibFlapsIndStartYOff + (e.Y - calibFlapsIndDragStart.Y);
                    pbMain.Invalidate();
                    return;
                }

                // ===== G3K 襟翼指示器拖拉 =====
                if (_calibDragG3kFlapsInd)
                {
                    _g3kFlapsIndX = _calibG3kFlapsIndStartX + (e.X - _calibG3kFlapsIndDragStart.X);
                    _g3kFlapsIndYOffset = _calibG3kFlapsIndStartYOff + (e.Y - _calibG3kFlapsIndDragStart.Y);
                    pbMain.Invalidate();
                    return;
                }

                // TRIM 指示器拖拉
                if (calibDragTrimInd)
                {
                    trimIndX = calibTrimIndStartX + (e.X - calibTrimIndDragStart.X);
                    trimIndYOffset = calibTrimIndStartYOff + (e.Y - calibTrimIndDragStart.Y);
                    pbMain.Invalidate();
                    return;
                }

                // TRIM 控制區塊拖拉
                if (calibDragTrimZone)
                {
                    trimZoneBaseX = calibTrimZoneStartX + (e.X - calibTrimZoneDragStart.X);
                    trimZoneBaseY = calibTrimZoneStartY + (e.Y - calibTrimZoneDragStart.Y);
                    // The classic trim zone has a fixed size of 100×507. The two arrow anchor
                    // points are rebuilt at fixed offsets from the new base, so they move together
                    // with the zone.
                    trimZone = new Rectangle(trimZoneBaseX, trimZoneBaseY, 100, 507);
                    trimArrowUpPos = new Point(trimZoneBaseX + 50, trimZoneBaseY + 465);
                    trimArrowDownPos = new Point(trimZoneBaseX + 50, trimZoneBaseY + 42);
                    pbMain.Invalidate();
                    return;
                }

                // ===== G3K 升降舵配平指示器拖拉（校準模式）=====
                if (_calibDragG3kTrimInd)
                {
                    _g3kTrimIndX = _calibG3kTrimIndStartX + (e.X - _calibG3kTrimIndDragStart.X);
                    _g3kTrimIndYOffset = _calibG3kTrimIndStartYOff + (e.Y - _calibG3kTrimIndDragStart.Y);
                    pbMain.Invalidate();
                    return;
                }

                // ===== G3K 升降舵配平框選區拉伸 =====
                if (_calibResizeG3kTrimZone)
                {
                    // Height follows the mouse, and width keeps the 119:603 ratio: 603 px high
                    // gives 119 wide, 300 gives 59. Height never drops below 50, width
                    // never below 10.
                    int newH = Math.Max(50, _calibResizeG3kTrimZoneStartH + (e.Y - _calibResizeG3kTrimZoneDragStart.Y));
                    int newW = Math.Max(10, (int)(newH * 119.0 / 603.0));
                    // The resize keeps the top-left corner where it is, at the current base X/Y,
                    // and changes only the size.
                    _g3kTrimZone = new Rectangle(_g3kTrimZoneBaseX, _g3kTrimZoneBaseY, newW, newH);
                    pbMain.Invalidate();
                    return;
                }

                // ===== G3K 升降舵配平框選區拖拉 =====
                if (_calibDragG3kTrimZone)
                {
                    _g3kTrimZoneBaseX = _calibG3kTrimZoneStartX + (e.X - _calibG3kTrimZoneDragStart.X);
                    _g3kTrimZoneBaseY = _calibG3kTrimZoneStartY + (e.Y - _calibG3kTrimZoneDragStart.Y);
                    // A drag keeps the zone's current size, including any size set by an earlier
                    // resize, and moves only its corner.
                    _g3kTrimZone = new Rectangle(_g3kTrimZoneBaseX, _g3kTrimZoneBaseY, _g3kTrimZone.Width, _g3kTrimZone.Height);
                    pbMain.Invalidate();
                    return;
                }

                // ===== G3K 方向舵配平指示器拖拉 =====
                if (_calibDragG3kRudderTrimInd)
                {
                    _g3kRudderTrimIndY = _calibG3kRudderTrimIndStartY + (e.Y - _calibG3kRudderTrimIndDragStart.Y);
                    _g3kRudderTrimIndXOffset = _calibG3kRudderTrimIndStartXOff + (e.X - _calibG3kRudderTrimIndDragStart.X);
                    pbMain.Invalidate();
                    return;
                }

                // ===== G3K 方向舵配平框選區拉伸 =====
                if (_calibResizeG3kRudderTrimZone)
                {
                    // Width follows the mouse, and height keeps the 76:385 ratio: 385 px wide
                    // gives 76 high, 200 gives 39. Width floor is 50, height floor 10.
                    int newW = Math.Max(50, _calibResizeG3kRudderTrimZoneStartW + (e.X - _calibResizeG3kRudderTrimZoneDragStart.X));
                    int newH = Math.Max(10, (int)(newW * 76.0 / 385.0));
                    _g3kRudderTrimZone = new Rectangle(_g3kRudderTrimZoneBaseX, _g3kRudderTrimZoneBaseY, newW, newH);
                    pbMain.Invalidate();
                    return;
                }

                // ===== G3K 方向舵配平框選區拖拉 =====
                if (_calibDragG3kRudderTrimZone)
                {
                    _g3kRudderTrimZoneBaseX = _calibG3kRudderTrimZoneStartX + (e.X - _calibG3kRudderTrimZoneDragStart.X);
                    _g3kRudderTrimZoneBaseY = _calibG3kRudderTrimZoneStartY + (e.Y - _calibG3kRudderTrimZoneDragStart.Y);
                    _g3kRudderTrimZone = new Rectangle(_g3kRudderTrimZoneBaseX, _g3kRudderTrimZoneBaseY, _g3kRudderTrimZone.Width, _g3kRudderTrimZone.Height);
                    pbMain.Invalidate();
                    return;
                }

                // ===== AP 滑塊框選區域拖拉 =====
                if (calibDragG3kApSlider)
                {
                    g3kApSliderBaseX = calibG3kApSliderStartX + (e.X - calibG3kApSliderDragStart.X);
                    g3kApSliderBaseY = calibG3kApSliderStartY + (e.Y - calibG3kApSliderDragStart.Y);
                    // The AP slider zone is always rebuilt at 30×200, whatever its earlier size.
                    g3kApSliderZone = new Rectangle(g3kApSliderBaseX, g3kApSliderBaseY, 30, 200);
                    pbMain.Invalidate();
                    return;
                }

                // ===== AP 滑塊輸入區拖拉 =====
                if (calibDragG3kApSliderInput)
                {
                    g3kApSliderInputBaseX = calibG3kApSliderInputStartX + (e.X - calibG3kApSliderInputDragStart.X);
                    g3kApSliderInputBaseY = calibG3kApSliderInputStartY + (e.Y - calibG3kApSliderInputDragStart.Y);
                    g3kApSliderInputZone = new Rectangle(g3kApSliderInputBaseX, g3kApSliderInputBaseY, 70, 300);
                    pbMain.Invalidate();
                    return;
                }

                // ===== AP Level 指示區拖曳 =====
                if (_calibDragApLvlInd)
                {
                    _apLvlIndBaseX = _calibApLvlIndStartX + (e.X - _calibApLvlIndDragStart.X);
                    _apLvlIndBaseY = _calibApLvlIndStartY + (e.Y - _calibApLvlIndDragStart.Y);
                    _apLvlIndRect = new Rectangle(_apLvlIndBaseX, _apLvlIndBaseY, _apLvlIndW, _apLvlIndH);
                    pbMain.Invalidate();
                    return;
                }

                // ===== AP Level 指示區右下拉伸 =====
                if (_calibResizeApLvlInd)
                {
                    // The bottom-right corner follows the mouse with a minimum of 10 px per side,
                    // while the base position stays fixed. The drag-start point recorded for
                    // moving the indicator is used here as well.
                    _apLvlIndW = Math.Max(10, _calibApLvlIndStartW + (e.X - _calibApLvlIndDragStart.X));
                    _apLvlIndH = Math.Max(10, _calibApLvlIndStartH + (e.Y - _calibApLvlIndDragStart.Y));
                    _apLvlIndRect = new Rectangle(_apLvlIndBaseX, _apLvlIndBaseY, _apLvlIndW, _apLvlIndH);
                    pbMain.Invalidate();
                    return;
                }

                // 方向舵微調指示器拖拉
                if (calibDragRudderTrimInd)
                {
                    rudderTrimIndY = calibRudderTrimIndStartY + (e.Y - calibRudderTrimIndDragStart.Y);
                    rudderTrimIndXOffset = calibRudderTrimIndStartXOff + (e.X - calibRudderTrimIndDragStart.X);
                    pbMain.Invalidate();
                    return;
                }

                // 方向舵微調控制區塊拖拉
                if (calibDragRudderTrimZone)
                {
                    rudderTrimZoneBaseX = calibRudderTrimZoneStartX + (e.X - calibRudderTrimZoneDragStart.X);
                    rudderTrimZoneBaseY = calibRudderTrimZoneStartY + (e.Y - calibRudderTrimZoneDragStart.Y);
                    rudderTrimZone = new Rectangle(rudderTrimZoneBaseX, rudderTrimZoneBaseY, 507, 100);
                    rudderTrimArrowLeftPos = new Point(rudderTrimZoneBaseX + 42, rudderTrimZoneBaseY + 50);
                    rudderTrimArrowRightPos = new Point(rudderTrimZoneBaseX + 465, rudderTrimZoneBaseY + 50);
                    pbMain.Invalidate();
                    return;
                }

                // Button resize is checked before overlay resize and the drags, and the branches
                // are exclusive, so only one calibration object changes per move. Width and height
                // never go below 20.
                if (calibResizeBtn != null)
                {
                    // 按鈕縮放：右下角拉伸，左上角固定
                    calibResizeBtn.W = Math.Max(20, calibResizeBtnStartW + (e.X - calibResizeBtnStartMouseX));
                    calibResizeBtn.H = Math.Max(20, calibResizeBtnStartH + (e.Y - calibResizeBtnStartMouseY));
                    pbMain.Invalidate();
                    return;
                }
                // 圖片縮放
                else if (calibResizeOverlay != null)
                {
                    // Width grows with horizontal mouse travel from the start width, never below
                    // 10. For example, a start width of 120 with the mouse 30 px left of its start
                    // gives 90.
                    float newWidth = Math.Max(10f, calibResizeStartWidth + (e.X - calibResizeStartMouseX));
                    string targetKey = calibResizeOverlay.TypeKey;

                    // 組合兩個清單，找出同 TypeKey 的所有圖片一起縮放
                    var sameTypeImages = overlayImages.Concat(g3000OverlayImages).Where(o => o.TypeKey == targetKey);
                    foreach (var img in sameTypeImages)
                    {
                        img.ZoomWidth = newWidth;
                        // Round images copy the width into the height. Other images change height
                        // only if ZoomHeight is already positive, so an image with a ZoomHeight of
                        // 0 or less keeps that value.
                        if (img.IsRound)
                        {
                            // 固定正圓：高度跟著寬度走
                            img.ZoomHeight = newWidth;
                        }
                        else if (img.ZoomHeight > 0)
                        {
                            // 非固定正圓：獨立調整高度
                            img.ZoomHeight = Math.Max(10f, calibResizeStartHeight + (e.Y - calibResizeStartMouseY));
                        }
                    }

                    // 即時更新縮放輸入框
                    calibZoomBox.Text = ((int)newWidth).ToString();
                    pbMain.Invalidate();
                    return;
                }
                // 圖片拖曳
                else if (calibDragOverlay != null)
                {
                    // The overlay is placed so the original grab point stays under the cursor.
                    calibDragOverlay.BasePos = new Point(
                        e.X - calibOverlayDragOffset.X,
                        e.Y - calibOverlayDragOffset.Y);
                    // 拖拽油門把手時，同步記下預設高度
                    if (calibDragOverlay.Name == "G3K_THR_HANDLE")
                        _thrHandleDefaultY = calibDragOverlay.BasePos.Y;
                    pbMain.Invalidate();
                    return;
                }
                // 按鈕拖拉
                else if (calibDragBtn != null)
                {
                    calibDragBtn.BasePos = new Point(
                        e.X - calibDragOffset.X,
                        e.Y - calibDragOffset.Y);
                    pbMain.Invalidate();
                    return;
                }
                // 三角形拖拉
                else if (calibDragTri != null)
                {
                    calibDragTri.BasePos = new Point(
                        e.X - calibDragOffset.X,
                        e.Y - calibDragOffset.Y);
                    pbMain.Invalidate();
                    return;
                }
                // Calibration mode ends here even when no drag is active. That keeps the live trim
                // and AP controls below from reacting while the layout is being edited.
                return;
            }

            // ===== TRIM 控制（校準結束後正常運作）=====
            if (trimDragging)
            {
                // The delta is last minus current, so an upward move is positive. trimLastDir
                // keeps the last non-zero direction and is left alone when the mouse does not move
                // vertically.
                int deltaY = trimLastMouseY - e.Y;
                if (deltaY > 0) trimLastDir = 1;
                else if (deltaY < 0) trimLastDir = -1;

                trimLastMouseY = e.Y;
                // Unused movement carries over from one event to the next, so slow drags still add
                // up to whole steps instead of being lost.
                trimAccumulatedDelta += deltaY;

                // Each full TRIM_TICK_PIXELS of upward travel sends one step. The while loops let
                // a single fast move send several steps, and the remainder stays smaller than one
                // tick in either direction.
                while (trimAccumulatedDelta >= TRIM_TICK_PIXELS)
                {
                    SendTrimTick(1);
                    trimAccumulatedDelta -= TRIM_TICK_PIXELS;
                }
                while (trimAccumulatedDelta <= -TRIM_TICK_PIXELS)
                {
                    SendTrimTick(-1);
                    trimAccumulatedDelta += TRIM_TICK_PIXELS;
                }

                // The wheel animation frame moves by deltaY divided by pixels per frame,
                // independently of the step count sent to the sim.
                trimFramePos += deltaY / TRIM_PIXELS_PER_FRAME;
                // Adding the count before the second modulo wraps negative values into range. For
                // example, with a count of 10, -1 becomes 9 and 12 becomes 2.
                trimFramePos = ((trimFramePos % TRIM_FRAME_COUNT) + TRIM_FRAME_COUNT) % TRIM_FRAME_COUNT;
                // Only the trim zone, grown by 80 px on each side, is repainted, and at most once
                // every 50 ms.
                if ((DateTime.UtcNow - _lastElevatorTrimInvalidate).TotalMilliseconds >= 50)
                {
                    _lastElevatorTrimInvalidate = DateTime.UtcNow;
                    pbMain.Invalidate(ToRealInvalidateRect(Rectangle.Inflate(trimZone, 80, 80)));
                }
            }

            // ===== G3000 TRIM 控制 =====
            if (_g3kTrimDragging)
            {
                // This works like the classic elevator trim above but with its own last-Y,
                // direction and remainder fields. It shares trimFramePos and the repaint timer
                // with that control, so both drive the same wheel frame.
                int deltaY = _g3kTrimLastMouseY - e.Y;
                if (deltaY > 0) _g3kTrimLastDir = 1;
                else if (deltaY < 0) _g3kTrimLastDir = -1;

                _g3kTrimLastMouseY = e.Y;
                _g3kTrimAccumulatedDelta += deltaY;

                while (_g3kTrimAccumulatedDelta >= TRIM_TICK_PIXELS)
                {
                    SendTrimTick(1);
                    _g3kTrimAccumulatedDelta -= TRIM_TICK_PIXELS;
                }
                while (_g3kTrimAccumulatedDelta <= -TRIM_TICK_PIXELS)
                {
                    SendTrimTick(-1);
                    _g3kTrimAccumulatedDelta += TRIM_TICK_PIXELS;
                }

                // The dragging blocks are not exclusive and none of them return, so more than one
                // can act on the same move if more than one flag is set.
                trimFramePos += deltaY / TRIM_PIXELS_PER_FRAME;
                trimFramePos = ((trimFramePos % TRIM_FRAME_COUNT) + TRIM_FRAME_COUNT) % TRIM_FRAME_COUNT;
                if ((DateTime.UtcNow - _lastElevatorTrimInvalidate).TotalMilliseconds >= 50)
                {
                    _lastElevatorTrimInvalidate = DateTime.UtcNow;
                    pbMain.Invalidate(ToRealInvalidateRect(Rectangle.Inflate(_g3kTrimZone, 80, 80)));
                }
            }

            // ===== G3K RUDDER TRIM 控制 =====
            if (_g3kRudderTrimDragging)
            {
                // For rudder trim the delta is current minus last, so moving right is positive and
                // sends RUDDER_TRIM_RIGHT steps.
                int deltaX = e.X - _g3kRudderTrimLastMouseX;
                if (deltaX > 0) _g3kRudderTrimLastDir = 1;
                else if (deltaX < 0) _g3kRudderTrimLastDir = -1;

                _g3kRudderTrimLastMouseX = e.X;
                _g3kRudderTrimAccumulatedDelta += deltaX;

                while (_g3kRudderTrimAccumulatedDelta >= RUDDER_TRIM_TICK_PIXELS)
                {
                    SendRudderTrimTick(1);
                    _g3kRudderTrimAccumulatedDelta -= RUDDER_TRIM_TICK_PIXELS;
                }
                while (_g3kRudderTrimAccumulatedDelta <= -RUDDER_TRIM_TICK_PIXELS)
                {
                    SendRudderTrimTick(-1);
                    _g3kRudderTrimAccumulatedDelta += RUDDER_TRIM_TICK_PIXELS;
                }

                // The animation frame goes down as the mouse moves right, the opposite sign from
                // the step direction. It is wrapped into [0, RUDDER_TRIM_FRAME_COUNT) the same
                // way.
                rudderTrimFramePos -= deltaX / RUDDER_TRIM_PIXELS_PER_FRAME;
                rudderTrimFramePos = ((rudderTrimFramePos % RUDDER_TRIM_FRAME_COUNT) + RUDDER_TRIM_FRAME_COUNT) % RUDDER_TRIM_FRAME_COUNT;
                if ((DateTime.UtcNow - _lastRudderTrimInvalidate).TotalMilliseconds >= 50)
                {
                    _lastRudderTrimInvalidate = DateTime.UtcNow;
                    pbMain.Invalidate(ToRealInvalidateRect(Rectangle.Inflate(_g3kRudderTrimZone, 80, 80)));
                }
            }

            // ===== G3000 AP 滑桿拖拉 =====
            if (g3kApSliderDragging)
            {
                // Unlike the trim wheels, the delta here is current minus last, so a downward move
                // is positive. No last-direction field is kept for this control.
                int deltaY = e.Y - g3kApSliderLastMouseY;
                g3kApSliderLastMouseY = e.Y;

                // 累積物理位移：向上拖拉增加 (-deltaY)，向下拖拉減少 (+deltaY)
                _g3kApWheelOffset -= deltaY * 0.5f;

                // A downward drag adds up to positive steps, so it calls SendG3kApSliderTick(1).
                // At the same time _g3kApWheelOffset goes down by half a pixel per pixel moved.
                g3kApSliderAccumDelta += deltaY;
                while (g3kApSliderAccumDelta >= G3K_AP_SLIDER_TICK_PIXELS)
                {
                    SendG3kApSliderTick(1);
                    g3kApSliderAccumDelta -= G3K_AP_SLIDER_TICK_PIXELS;
                }
                while (g3kApSliderAccumDelta <= -G3K_AP_SLIDER_TICK_PIXELS)
                {
                    SendG3kApSliderTick(-1);
                    g3kApSliderAccumDelta += G3K_AP_SLIDER_TICK_PIXELS;
                }

                if ((DateTime.UtcNow - _lastG3kApSliderInvalidate).TotalMilliseconds >= 50)
                {
                    _lastG3kApSliderInvalidate = DateTime.UtcNow;
                    // The repaint margin is 20 px here, narrower than the trim zones' 80.
                    pbMain.Invalidate(ToRealInvalidateRect(Rectangle.Inflate(g3kApSliderZone, 20, 20)));
                }
            }

            // ===== RUDDER TRIM 水平拖拉 =====
            if (rudderTrimDragging)
            {
                // The classic rudder trim uses the same rules as the G3K one, including the
                // right-is-positive delta and the reversed frame direction, but keeps its own
                // fields. It shares rudderTrimFramePos and the repaint timer with the G3K rudder
                // trim.
                int deltaX = e.X - rudderTrimLastMouseX;
                if (deltaX > 0) rudderTrimLastDir = 1;
                else if (deltaX < 0) rudderTrimLastDir = -1;

                rudderTrimLastMouseX = e.X;
                rudderTrimAccumulatedDelta += deltaX;

                while (rudderTrimAccumulatedDelta >= RUDDER_TRIM_TICK_PIXELS)
                {
                    SendRudderTrimTick(1);
                    rudderTrimAccumulatedDelta -= RUDDER_TRIM_TICK_PIXELS;
                }
                while (rudderTrimAccumulatedDelta <= -RUDDER_TRIM_TICK_PIXELS)
                {
                    SendRudderTrimTick(-1);
                    rudderTrimAccumulatedDelta += RUDDER_TRIM_TICK_PIXELS;
                }

                rudderTrimFramePos -= deltaX / RUDDER_TRIM_PIXELS_PER_FRAME;
                rudderTrimFramePos = ((rudderTrimFramePos % RUDDER_TRIM_FRAME_COUNT) + RUDDER_TRIM_FRAME_COUNT) % RUDDER_TRIM_FRAME_COUNT;
                if ((DateTime.UtcNow - _lastRudderTrimInvalidate).TotalMilliseconds >= 50)
                {
                    _lastRudderTrimInvalidate = DateTime.UtcNow;
                    pbMain.Invalidate(ToRealInvalidateRect(Rectangle.Inflate(rudderTrimZone, 80, 80)));
                }
            }
        }

        /// <summary>
        /// 發送 TRIM 微調脈衝：TRIM_UP = 升頭、TRIM_DN = 降頭
        /// dir &gt; 0 → TRIM_DN
        /// dir &lt;= 0 → TRIM_UP
        /// </summary>
        private void SendTrimTick(int dir)
        {
            // With no connection, the method returns before MarkCommandSent, and the first-tick
            // sync flag stays set for a later, connected step.
            if (simconnect == null) return;
            if (dir > 0) simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.TRIM_DN, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            else         simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.TRIM_UP, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            MarkCommandSent();
            // The flag is cleared before the sync is called, so the sync runs only once per armed
            // period, even if later steps follow straight away.
            if (_elevatorTrimAwaitingFirstTick)
            {
                _elevatorTrimAwaitingFirstTick = false;
                SyncElevatorTrimOnce();
            }
        }

        /// <summary>
        /// 發送 RUDDER TRIM 微調脈衝：dir &gt; 0 → RUDDER_TRIM_RIGHT，
        /// dir &lt;= 0 → RUDDER_TRIM_LEFT
        /// </summary>
        private void SendRudderTrimTick(int dir)
        {
            // A positive dir comes from a rightward drag, which sends RUDDER_TRIM_RIGHT. Zero or
            // negative sends RUDDER_TRIM_LEFT.
            if (simconnect == null) return;
            if (dir > 0) simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.RUDDER_TRIM_RIGHT, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            else         simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.RUDDER_TRIM_LEFT, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            MarkCommandSent();
            // 與升降舵配平一致：第一次送出時與模擬器實值同步一次
            if (_rudderTrimAwaitingFirstTick)
            {
                // The flag is cleared before SyncRudderTrimOnce runs, the same order used for
                // elevator trim.
                _rudderTrimAwaitingFirstTick = false;
                SyncRudderTrimOnce();
            }
        }

        /// <summary>
        /// 發送 AILERON TRIM 絕對值（AILERON_TRIM_SET_EX1）。
        /// </summary>
        private void SendAileronTrimSet(int axisVal)
        {
            // Nothing is sent and no command is marked when there is no connection.
            if (simconnect == null) return;
            // A negative axis value is passed as its two's-complement bit pattern through the uint
            // cast.
            simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.AILERON_TRIM_SET_EX1, (uint)axisVal,
                SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
            MarkCommandSent();
        }

        /// <summary>
        /// 發送 G3000 AP 滑桿步進事件
        /// dir &gt; 0 → 數值增加
        /// dir &lt;= 0 → 數值減少
        /// </summary>
        private void SendG3kApSliderTick(int dir)
        {
            // Which event is sent depends on the autopilot state fields. VS hold is checked before
            // FLC, and both count only when _kap140State is non-zero.
            if (simconnect == null) return;
            if (dir > 0) // 數值增加
            {
                // When VS hold is active, one step sends only KAP140 UP.
                if (_kap140State != 0 && _apVsHold == 1) // VS 狀態觸發 KAP140 UP
                {
                    simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.G3K_AP_KAP140_UP, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                }
                else if (_kap140State != 0 && _apFlcActive == 1) // FLC 狀態觸發 SPD 減少
                {
                    // In FLC, a positive step lowers the speed target, so the speed event is the
                    // reverse of the step direction.
                    simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.G3K_AP_SPD_DEC, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                }
                else
                {
                    // With neither mode active, each step sends two events: the VS increase and a
                    // speed decrease.
                    simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.G3K_AP_VS_VAR_INC, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                    // 每次 UP 同時發送 SPD_DEC
                    simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.G3K_AP_SPD_DEC, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                }
            }
            else // 數值減少
            {
                // The decrease path follows the same order of checks, with each event reversed:
                // KAP140 DN, speed up, or VS decrease plus speed up.
                if (_kap140State != 0 && _apVsHold == 1) // VS 狀態觸發 KAP140 DN
                {
                    simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.G3K_AP_KAP140_DN, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                }
                else if (_kap140State != 0 && _apFlcActive == 1) // FLC 狀態觸發 SPD 增加
                {
                    simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.G3K_AP_SPD_INC, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                }
                else
                {
                    simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.G3K_AP_VS_VAR_DEC, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                    // 每次 DOWN 同時發送 SPD_INC
                    simconnect.TransmitClientEvent(0, SIMCONNECT_EVENTS.G3K_AP_SPD_INC, 0, SIMCONNECT_GROUPS.GROUP0, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
                }
            }
            // Only one MarkCommandSent call is made per step, even when two events were sent.
            MarkCommandSent();
        }
    }
}
