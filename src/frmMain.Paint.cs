/*
 * Paints the whole instrument panel onto pbMain on a fixed 3840×2160 canvas. In demo mode a
 * scale-and-offset transform is set up first, and the background fades in over time through a
 * cached composite. The background is drawn first. When _g3000Active is set, the
 * g3000OverlayImages set is painted and the method returns early. Otherwise the overlayImages set
 * is painted: flaps and trim indicators, rotated switches, text labels and covers. Several
 * animations (fuel selector angle, flaps circle) keep their state in fields and advance only when
 * a paint runs. Calibration outlines, ShowAllAreas highlights and DrawShowAreasIcon are drawn last
 * so they sit on top.
 */
using HidSharp;
using Microsoft.FlightSimulator.SimConnect;
using Microsoft.VisualBasic;
using System.IO.Compression;
using System.Management;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Text.Json;
using System.Text.Json.Serialization;
using Timer = System.Windows.Forms.Timer;

namespace SimConnect3
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Paint handler for pbMain. Every coordinate below is in canvas pixels of a 3840×2160
        /// layout, so positions are fixed numbers or field-held rectangles rather than values taken
        /// from the control size. Draw order is the stacking order: anything painted later covers
        /// what came before.
        /// </summary>
        private void PbMain_Paint(object? sender, PaintEventArgs e)
        {
            // Only OverflowException is caught at the bottom of this block. Any other exception
            // leaves the handler, and in every case the part of the frame already drawn stays as
            // it is.
            try
            {
                // Demo mode maps the fixed canvas onto the control with a transform, so everything
                // drawn after this block (the background included) goes through the same scale and
                // offset.
                if (IsDemoMode)
                {
                    // Only the first three demo paints write a diagnostic line, because
                    // _demoPaintDebugCount stops growing at 3. A failed file write is swallowed by
                    // the empty catch so it can never stop the paint.
                    if (_demoPaintDebugCount < 3)
                    {
                        _demoPaintDebugCount++;
                        try { System.IO.File.AppendAllText("panelAIR_App_crash.txt", $"\r\n[PAINT DEBUG #{_demoPaintDebugCount}] ClipRectangle={e.ClipRectangle} pbMainClientRect={pbMain.ClientRectangle}"); } catch { }
                    }
                    // Clipping to the client rectangle and clearing to black covers the margins
                    // that the scaled canvas does not fill, for example when the control's aspect
                    // ratio differs from 16:9.
                    e.Graphics.SetClip(pbMain.ClientRectangle);
                    e.Graphics.Clear(Color.Black);
                    // GetDemoTransform returns a scale and an x/y offset. TranslateTransform is
                    // called before ScaleTransform, so each canvas point is scaled first and then
                    // shifted. With ds = 0.5, dtx = 100 and dty = 0, the canvas's right edge at x
                    // 3840 lands at 100 + 1920 = 2020 control pixels.
                    var (ds, dtx, dty) = GetDemoTransform();
                    e.Graphics.TranslateTransform(dtx, dty);
                    e.Graphics.ScaleTransform(ds, ds);
                    // In demo mode all four quality settings are set to their fastest options,
                    // trading smoothness for speed when drawing the scaled canvas.
                    e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                    e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
                    e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighSpeed;
                    e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighSpeed;
                }

                // Fons del panell (G3000 o clàssic)
                Image? currentBg = _g3000Active && _bgG3000Image != null ? _bgG3000Image : _bgImage;
                // In demo mode the background is not drawn directly. It goes through a composite
                // whose alpha depends on how long the demo has been running.
                if (IsDemoMode && currentBg != null)
                {
                    var demoElapsed = DateTime.Now - _demoStartTime;
                    double t = demoElapsed.TotalSeconds;
                    // p is the fade progress. It stays 0 for the first 30 seconds, then rises
                    // linearly over the next 570 seconds and is clamped to 1. For example, t = 315
                    // s gives (315 − 30) / 570 = 0.5, and any t ≥ 600 s gives 1.
                    double p = t < 30.0
                        ? 0.0
                        : Math.Min(Math.Max((t - 30.0) / 570.0, 0.0), 1.0);
                    // Converts progress to an alpha in 0..255. With p = 0.5, 127.5 rounds to 128,
                    // and p = 1 gives 255.
                    int alpha = (int)Math.Round(255.0 * p);

                    // The composite is cached. It is rebuilt only when none exists yet, when the
                    // background object changes (compared by reference, for example when
                    // _g3000Active toggles), or when the integer alpha changes. Because alpha is
                    // an integer step, at most 256 rebuilds happen over the whole fade, not one
                    // per paint.
                    if (_demoCompositeBg == null || !ReferenceEquals(_demoCompositeBgSource, currentBg) || _demoCompositeBgAlpha != alpha)
                    {
                        // The previous composite is disposed before it is replaced, so only one
                        // cached bitmap is held at a time. _demoCompositeBg must not be used by
                        // other code after this point, because the old instance is gone.
                        _demoCompositeBg?.Dispose();
                        _demoCompositeBg = BuildDemoComposite(currentBg, alpha);
                        _demoCompositeBgSource = currentBg;
                        _demoCompositeBgAlpha = alpha;
                    }
                    // Both background paths stretch the image to the full 3840×2160 canvas
                    // whatever its own pixel size.
                    e.Graphics.DrawImage(_demoCompositeBg, new Rectangle(0, 0, 3840, 2160));
                }
                else if (currentBg != null)
                {
                    // Without demo mode the chosen background is drawn as is. If both background
                    // fields are null, nothing is drawn here and the overlays are painted over
                    // whatever was already on the surface.
                    e.Graphics.DrawImage(currentBg, new Rectangle(0, 0, 3840, 2160));
                }

                // Overlays PNG del G3000. ShowWhen decideix si es mostren
                // segons el tipus d'avió detectat.
                if (_g3000Active)
                {
                    // First pass over g3000OverlayImages draws the plain, unrotated images in list
                    // order, so a later entry covers an earlier one where they overlap.
                    foreach (var ov in g3000OverlayImages)
                    {
                        // These two names are skipped here because they are drawn further down
                        // with a rotation about their centre. Drawing them here as well would show
                        // a second, unrotated copy.
                        if (ov.Name == "G3K_FSEL_SW" || ov.Name == "G3K_PBRAKE_SW")
                            continue; // es pinta amb el SW original (fuel-sel / pbrake)
                        if (ov.Img == null) continue;
                        // Outside calibration mode, an overlay is hidden only when it has a
                        // ShowWhen delegate that returns false. A null ShowWhen counts as visible.
                        // In calibration mode every overlay with an image is drawn.
                        if (!calibrationMode && (!(ov.ShowWhen?.Invoke() ?? true)))
                            continue;
                        // AnimatedBounds is used here rather than Bounds. That is the rectangle
                        // the AnimOffsetY values set further down affect.
                        e.Graphics.DrawImage(ov.Img, ov.AnimatedBounds);
                    }
                    // Maneta de parking G3K: gira 30° en posar/treure (com el G1000)
                    var pbOv3k = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_PBRAKE_SW");
                    // The parking-brake handle is drawn whenever it has an image, with no ShowWhen
                    // or calibration check.
                    if (pbOv3k?.Img != null)
                    {
                        // The height comes from ZoomWidth and AspectRatio, not from the bitmap's
                        // pixel size. For example, ZoomWidth 120 with AspectRatio 2 gives 60.
                        float sw = pbOv3k.ZoomWidth;
                        float sh = sw / pbOv3k.AspectRatio;
                        // When the brake is set, the handle is drawn 15% larger and turned 30°
                        // clockwise. For a 120×60 handle that is 138×69.
                        float pbrakeW = pbrakeActive ? sw * 1.15f : sw;
                        float pbrakeH = pbrakeActive ? sh * 1.15f : sh;
                        float pbrakeAngle = pbrakeActive ? 30f : 0f;
                        // The pivot is the centre of the unscaled box. The enlarged image is drawn
                        // centred on the same point, so it grows evenly in all directions instead
                        // of toward the bottom-right.
                        float pbrakeCx = pbOv3k.BasePos.X + sw / 2f;
                        float pbrakeCy = pbOv3k.BasePos.Y + sh / 2f;
                        // Save and Restore bracket the translate and rotate, so the following
                        // drawing returns to the plain canvas transform (or the demo transform).
                        var sPbG3 = e.Graphics.Save();
                        e.Graphics.TranslateTransform(pbrakeCx, pbrakeCy);
                        e.Graphics.RotateTransform(pbrakeAngle);
                        e.Graphics.DrawImage(pbOv3k.Img, -pbrakeW / 2f, -pbrakeH / 2f, pbrakeW, pbrakeH);
                        e.Graphics.Restore(sPbG3);
                    }

                    // Selector de combustible G3K · gir animat cap a l'objectiu
                    var fsOvG3 = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_FSEL_SW");
                    // A negative _g3kFuelSelAngle means no angle has been set, and the selector is
                    // not drawn at all.
                    if (fsOvG3?.Img != null && _g3kFuelSelAngle >= 0f)
                    {
                        // UtcNow is used for the frame timing. It is stored in
                        // _g3kFuelSelLastPaint on every paint, even when no movement is needed, so
                        // the next move measures time from the latest paint.
                        DateTime now = DateTime.UtcNow;
                        if (_g3kFuelSelAngle != _g3kFuelSelTargetAngle)
                        {
                            // On the very first paint (LastPaint still MinValue) the elapsed time
                            // counts as 0, so nothing moves. Gaps longer than 0.1 s are capped, so
                            // after a long pause the knob moves at most 9° in one frame instead of
                            // jumping.
                            float elapsed = _g3kFuelSelLastPaint == DateTime.MinValue
                                ? 0f : (float)Math.Min((now - _g3kFuelSelLastPaint).TotalSeconds, 0.1);
                            // The knob turns at 90° per second toward the target and never
                            // overshoots, because of the Min/Max clamp. Moving from 0° to 90° with
                            // paints 50 ms apart advances 4.5° per paint and arrives after about 1
                            // s.
                            float step = 90f * elapsed;
                            if (_g3kFuelSelTargetAngle > _g3kFuelSelAngle)
                                _g3kFuelSelAngle = Math.Min(_g3kFuelSelAngle + step, _g3kFuelSelTargetAngle);
                            else
                                _g3kFuelSelAngle = Math.Max(_g3kFuelSelAngle - step, _g3kFuelSelTargetAngle);
                        }
                        _g3kFuelSelLastPaint = now;
                        float selW = fsOvG3.Img.Width;
                        float selH = fsOvG3.Img.Height;
                        float selCx = fsOvG3.BasePos.X + selW / 2f;
                        float selCy = fsOvG3.BasePos.Y + selH / 2f;
                        var selState = e.Graphics.Save();
                        e.Graphics.TranslateTransform(selCx, selCy);
                        // The angle is negated, so a larger _g3kFuelSelAngle turns the image
                        // counterclockwise on screen. The pivot is the centre of the bitmap's own
                        // pixel size, not ZoomWidth.
                        e.Graphics.RotateTransform(-_g3kFuelSelAngle);
                        e.Graphics.DrawImage(fsOvG3.Img, -selW / 2f, -selH / 2f, selW, selH);
                        e.Graphics.Restore(selState);
                    }

                    // Pressed-button highlight: a white fill at alpha 90 over the overlay shape.
                    // The brush is shared by every overlay in the loop.
                    using var hlBrushG3 = new SolidBrush(Color.FromArgb(90, Color.White));
                    var pressNow = DateTime.UtcNow;
                    foreach (var ov in g3000OverlayImages)
                    {
                        // IsVisuallyPressed receives one timestamp taken before the loop, so all
                        // overlays judge their pressed state against the same moment.
                        if (ov.IsVisuallyPressed(pressNow))
                        {
                            Rectangle a = ov.Bounds;
                            // The highlight is inset 4 px on every side. A 100×60 button gets a
                            // 92×52 highlight starting at (X+4, Y+4).
                            var r = new Rectangle(a.X + 4, a.Y + 4, a.Width - 8, a.Height - 8);
                            if (ov.IsRound)
                                e.Graphics.FillEllipse(hlBrushG3, r);
                            else
                                using (var path = CreateRoundedRect(r, BTN_RADIUS))
                                    e.Graphics.FillPath(hlBrushG3, path);
                        }
                    }

                    // Indicadors LED AP G3K (encenen quan l'estat autopilot de SimConnect és actiu)
                    {
                        // Each autopilot lamp below follows the same pattern. It finds its overlay
                        // by name, places a 53 px tall lamp just right of the overlay's Bounds,
                        // and draws it lit or dark from one state field. If the overlay is missing
                        // from the list, its lamp is skipped.
                        var hdgOv = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_AP_HDG_HOLD");
                        if (hdgOv != null)
                        {
                            var r = hdgOv.Bounds;
                            // The lamp starts 5 px right of the button and 5 px below its top.
                            // Other lamps below use 0 or 2 px gaps instead, so each sits against
                            // its own button artwork.
                            int ix = r.Right + 5, iy = r.Y + 5;
                            int lampH = 53;
                            // Lit state: a 13 px wide translucent halo starting 3 px left of the
                            // lamp, then the 7 px wide near-white lamp on top of it. Dark state: a
                            // 7 px dark fill with a 1 px grey outline whose rectangle is 6 px wide
                            // and 52 px tall, so the outline stays inside the fill.
                            if (_apHdgLock == 1)
                            {
                                using var b1 = new SolidBrush(Color.FromArgb(80, 255, 255, 200)); e.Graphics.FillRectangle(b1, ix - 3, iy, 13, lampH);
                                using var b2 = new SolidBrush(Color.FromArgb(255, 255, 255, 220)); e.Graphics.FillRectangle(b2, ix, iy, 7, lampH);
                            }
                            else
                            {
                                using var b3 = new SolidBrush(Color.FromArgb(255, 35, 35, 30)); e.Graphics.FillRectangle(b3, ix, iy, 7, lampH);
                                using var pen = new Pen(Color.FromArgb(160, 100, 100, 90), 1); e.Graphics.DrawRectangle(pen, ix, iy, 6, lampH - 1);
                            }
                        }
                        var aprOv = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_AP_APR_HOLD");
                        if (aprOv != null)
                        {
                            var r = aprOv.Bounds;
                            int ix = r.Right + 5, iy = r.Y + 5;
                            int lampH = 53;
                            // This lamp lights only when both _apAprHold and _apGsHold equal 1.
                            // Either one alone leaves it dark.
                            if (_apAprHold == 1 && _apGsHold == 1)
                            {
                                using var b1 = new SolidBrush(Color.FromArgb(80, 255, 255, 200)); e.Graphics.FillRectangle(b1, ix - 3, iy, 13, lampH);
                                using var b2 = new SolidBrush(Color.FromArgb(255, 255, 255, 220)); e.Graphics.FillRectangle(b2, ix, iy, 7, lampH);
                            }
                            else
                            {
                                using var b3 = new SolidBrush(Color.FromArgb(255, 35, 35, 30)); e.Graphics.FillRectangle(b3, ix, iy, 7, lampH);
                                using var pen = new Pen(Color.FromArgb(160, 100, 100, 90), 1); e.Graphics.DrawRectangle(pen, ix, iy, 6, lampH - 1);
                            }
                        }
                        var bcOv = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_AP_BC");
                        if (bcOv != null)
                        {
                            var r = bcOv.Bounds;
                            // This lamp sits flush against the button's right edge (no 5 px gap).
                            // The same holds for the yaw damper and the VNV lamps.
                            int ix = r.Right, iy = r.Y + 5;
                            int lampH = 53;
                            if (_apBcHold == 1)
                            {
                                using var b1 = new SolidBrush(Color.FromArgb(80, 255, 255, 200)); e.Graphics.FillRectangle(b1, ix - 3, iy, 13, lampH);
                                using var b2 = new SolidBrush(Color.FromArgb(255, 255, 255, 220)); e.Graphics.FillRectangle(b2, ix, iy, 7, lampH);
                            }
                            else
                            {
                                using var b3 = new SolidBrush(Color.FromArgb(255, 35, 35, 30)); e.Graphics.FillRectangle(b3, ix, iy, 7, lampH);
                                using var pen = new Pen(Color.FromArgb(160, 100, 100, 90), 1); e.Graphics.DrawRectangle(pen, ix, iy, 6, lampH - 1);
                            }
                        }
                        var bankOv = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_AP_BANK_INC");
                        if (bankOv != null)
                        {
                            var r = bankOv.Bounds;
                            int ix = r.Right + 5, iy = r.Y + 5;
                            int lampH = 53;
                            // Unlike the other lamps, this one is driven by a threshold rather
                            // than a value of 1: it is lit while _apMaxBank is below 0.5 and dark
                            // otherwise.
                            if (_apMaxBank < 0.5)
                            {
                                using var b1 = new SolidBrush(Color.FromArgb(80, 255, 255, 200)); e.Graphics.FillRectangle(b1, ix - 3, iy, 13, lampH);
                                using var b2 = new SolidBrush(Color.FromArgb(255, 255, 255, 220)); e.Graphics.FillRectangle(b2, ix, iy, 7, lampH);
                            }
                            else
                            {
                                using var b3 = new SolidBrush(Color.FromArgb(255, 35, 35, 30)); e.Graphics.FillRectangle(b3, ix, iy, 7, lampH);
                                using var pen = new Pen(Color.FromArgb(160, 100, 100, 90), 1); e.Graphics.DrawRectangle(pen, ix, iy, 6, lampH - 1);
                            }
                        }
                        var yawOv = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_AP_YAW_DMPR");
                        if (yawOv != null)
                        {
                            var r = yawOv.Bounds;
                            int ix = r.Right, iy = r.Y + 5;
                            int lampH = 53;
                            if (_apYawDamper == 1)
                            {
                                using var b1 = new SolidBrush(Color.FromArgb(80, 255, 255, 200)); e.Graphics.FillRectangle(b1, ix - 3, iy, 13, lampH);
                                using var b2 = new SolidBrush(Color.FromArgb(255, 255, 255, 220)); e.Graphics.FillRectangle(b2, ix, iy, 7, lampH);
                            }
                            else
                            {
                                using var b3 = new SolidBrush(Color.FromArgb(255, 35, 35, 30)); e.Graphics.FillRectangle(b3, ix, iy, 7, lampH);
                                using var pen = new Pen(Color.FromArgb(160, 100, 100, 90), 1); e.Graphics.DrawRectangle(pen, ix, iy, 6, lampH - 1);
                            }
                        }
                        var masterOv = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_AP_MASTER");
                        if (masterOv != null)
                        {
                            var r = masterOv.Bounds;
                            // The master lamp uses a 2 px gap to the right and 2 px from the top,
                            // instead of the 5 px used by most lamps.
                            int ix = r.Right + 2, iy = r.Y + 2;
                            int lampH = 53;
                            if (_apMaster == 1)
                            {
                                using var b1 = new SolidBrush(Color.FromArgb(80, 255, 255, 200)); e.Graphics.FillRectangle(b1, ix - 3, iy, 13, lampH);
                                using var b2 = new SolidBrush(Color.FromArgb(255, 255, 255, 220)); e.Graphics.FillRectangle(b2, ix, iy, 7, lampH);
                            }
                            else
                            {
                                using var b3 = new SolidBrush(Color.FromArgb(255, 35, 35, 30)); e.Graphics.FillRectangle(b3, ix, iy, 7, lampH);
                                using var pen = new Pen(Color.FromArgb(160, 100, 100, 90), 1); e.Graphics.DrawRectangle(pen, ix, iy, 6, lampH - 1);
                            }
                        }

                        // Wing LVL indicator (sense OFF, només ON)
                        if (_apWingLeveler == 1)
                        {
                            // The wing-leveler indicator has no dark state. It is a translucent
                            // green fill over _apLvlIndRect, drawn only while _apWingLeveler is 1.
                            using var bb = new SolidBrush(Color.FromArgb(80, 0, 220, 80));
                            e.Graphics.FillRectangle(bb, _apLvlIndRect);
                        }
                        // In calibration mode the indicator rectangle is outlined in lime and
                        // labelled, whether the indicator is on or off, so it can be positioned.
                        if (calibrationMode)
                        {
                            using var lindPen = new Pen(Color.Lime, 2);
                            using var lindFnt = new Font("Arial", 9);
                            e.Graphics.DrawRectangle(lindPen, _apLvlIndRect);
                            e.Graphics.DrawString("LVL", lindFnt, Brushes.Lime,
                                new PointF(_apLvlIndRect.X, _apLvlIndRect.Y - 15));
                            using var lindSrc = new SolidBrush(Color.FromArgb(200, 255, 165, 0));
                            // The 8×8 orange square sits in the rectangle's bottom-right corner,
                            // the same spot the resize handles use on other calibrated elements.
                            var lindSrcR = new Rectangle(_apLvlIndRect.Right - 8, _apLvlIndRect.Bottom - 8, 8, 8);
                            e.Graphics.FillRectangle(lindSrc, lindSrcR);
                        }

                        // Indicadors LED AP
                        // VNV
                        var vnvOv = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_AP_VNV");
                        // The VNV lamp is drawn on its own here and is deliberately left out of
                        // the ledOvs list below, so it is not painted twice.
                        if (vnvOv != null)
                        {
                            var r = vnvOv.Bounds;
                            int ix = r.Right, iy = r.Y + 5;
                            int lampH = 53;
                            if (_apVnavBtn == 1)
                            {
                                using var b1 = new SolidBrush(Color.FromArgb(80, 255, 255, 200)); e.Graphics.FillRectangle(b1, ix - 3, iy, 13, lampH);
                                using var b2 = new SolidBrush(Color.FromArgb(255, 255, 255, 220)); e.Graphics.FillRectangle(b2, ix, iy, 7, lampH);
                            }
                            else
                            {
                                using var b3 = new SolidBrush(Color.FromArgb(255, 35, 35, 30)); e.Graphics.FillRectangle(b3, ix, iy, 7, lampH);
                                using var pen = new Pen(Color.FromArgb(160, 100, 100, 90), 1); e.Graphics.DrawRectangle(pen, ix, iy, 6, lampH - 1);
                            }
                        }

                        // VS HOLD (5px de marge), FLC
                        var ledOvs = new[]
                        {
                            ("G3K_AP_VS_HOLD", _apVsHold == 1, 5),
                            ("G3K_AP_FLC",     _apFlcActive == 1, 0)
                        };
                        // VNAV ja pinta el seu propi LED (vnvOv) més amunt;
                        // el del bucle queda retallat de la llista · no es pinta dos cops.
                        foreach (var (ovName, ledOn, xOff) in ledOvs)
                        {
                            // Table-driven lamps: each tuple gives the overlay name, whether it is
                            // lit, and the x gap from the button's right edge (5 px for VS HOLD, 0
                            // for FLC). Drawing is the same as for the separate lamps above.
                            var ov = g3000OverlayImages.FirstOrDefault(o => o.Name == ovName);
                            if (ov != null)
                            {
                                var r = ov.Bounds;
                                // With xOff 5 and a button whose right edge is 800, the lamp
                                // starts at x 805 and its halo at 802.
                                int ix = r.Right + xOff, iy = r.Y + 5;
                                int lampH = 53;
                                if (ledOn)
                                {
                                    using var b1 = new SolidBrush(Color.FromArgb(80, 255, 255, 200));
                                    e.Graphics.FillRectangle(b1, ix - 3, iy, 13, lampH);
                                    using var b2 = new SolidBrush(Color.FromArgb(255, 255, 255, 220));
                                    e.Graphics.FillRectangle(b2, ix, iy, 7, lampH);
                                }
                                else
                                {
                                    using var b3 = new SolidBrush(Color.FromArgb(255, 35, 35, 30));
                                    e.Graphics.FillRectangle(b3, ix, iy, 7, lampH);
                                    using var pen = new Pen(Color.FromArgb(160, 100, 100, 90), 1);
                                    e.Graphics.DrawRectangle(pen, ix, iy, 6, lampH - 1);
                                }
                            }
                        }

                        // ALT HLD
                        {
                            // The altitude, flight-director and NAV1 lamps each sit in their own
                            // block so their local names (r, ix, iy, lampH) can repeat without
                            // clashing.
                            var altOv = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_AP_ALT");
                            if (altOv != null)
                            {
                                var r = altOv.Bounds;
                                int ix = r.Right + 5, iy = r.Y + 5;
                                int lampH = 53;
                                if (_apAltLock == 1)
                                {
                                    using var b1 = new SolidBrush(Color.FromArgb(80, 255, 255, 200)); e.Graphics.FillRectangle(b1, ix - 3, iy, 13, lampH);
                                    using var b2 = new SolidBrush(Color.FromArgb(255, 255, 255, 220)); e.Graphics.FillRectangle(b2, ix, iy, 7, lampH);
                                }
                                else
                                {
                                    using var b3 = new SolidBrush(Color.FromArgb(255, 35, 35, 30)); e.Graphics.FillRectangle(b3, ix, iy, 7, lampH);
                                    using var pen = new Pen(Color.FromArgb(160, 100, 100, 90), 1); e.Graphics.DrawRectangle(pen, ix, iy, 6, lampH - 1);
                                }
                            }
                        }

                        // FD
                        {
                            // Lit only while _apFdActive is 1; any other value draws the dark
                            // lamp.
                            var fdOv = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_AP_FD");
                            if (fdOv != null)
                            {
                                var r = fdOv.Bounds;
                                int ix = r.Right + 5, iy = r.Y + 5;
                                int lampH = 53;
                                if (_apFdActive == 1)
                                {
                                    using var b1 = new SolidBrush(Color.FromArgb(80, 255, 255, 200)); e.Graphics.FillRectangle(b1, ix - 3, iy, 13, lampH);
                                    using var b2 = new SolidBrush(Color.FromArgb(255, 255, 255, 220)); e.Graphics.FillRectangle(b2, ix, iy, 7, lampH);
                                }
                                else
                                {
                                    using var b3 = new SolidBrush(Color.FromArgb(255, 35, 35, 30)); e.Graphics.FillRectangle(b3, ix, iy, 7, lampH);
                                    using var pen = new Pen(Color.FromArgb(160, 100, 100, 90), 1); e.Graphics.DrawRectangle(pen, ix, iy, 6, lampH - 1);
                                }
                            }
                        }

                        // NAV1
                        {
                            // Lit only while _apNav1Lock is 1; placement matches the altitude lamp
                            // (5 px right, 5 px down).
                            var navOv = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_AP_NAV1_HOLD");
                            if (navOv != null)
                            {
                                var r = navOv.Bounds;
                                int ix = r.Right + 5, iy = r.Y + 5;
                                int lampH = 53;
                                if (_apNav1Lock == 1)
                                {
                                    using var b1 = new SolidBrush(Color.FromArgb(80, 255, 255, 200)); e.Graphics.FillRectangle(b1, ix - 3, iy, 13, lampH);
                                    using var b2 = new SolidBrush(Color.FromArgb(255, 255, 255, 220)); e.Graphics.FillRectangle(b2, ix, iy, 7, lampH);
                                }
                                else
                                {
                                    using var b3 = new SolidBrush(Color.FromArgb(255, 35, 35, 30)); e.Graphics.FillRectangle(b3, ix, iy, 7, lampH);
                                    using var pen = new Pen(Color.FromArgb(160, 100, 100, 90), 1); e.Graphics.DrawRectangle(pen, ix, iy, 6, lampH - 1);
                                }
                            }
                        }

                        // Botó XFR (circular, transfer de ràdios)
                        // Fletxa L a l'esquerra del botó, fletxa R a la dreta
                        {
                            var xfrOv = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_XFR");
                            if (xfrOv != null)
                            {
                                // The transfer button gets two triangular arrows instead of a bar
                                // lamp: one pointing left from its left edge and one pointing
                                // right from its right edge.
                                var r = xfrOv.Bounds;
                                // arrowDepth is how far the arrow points out from the button.
                                // arrowH is the arrow height.
                                int arrowDepth = 22, arrowH = 26;
                                // cy is the top of the arrows, chosen so that the 26 px tall arrow
                                // is centred on the button vertically. For a button at Y 400 with
                                // height 80, cy = 400 + 40 − 13 = 427.
                                int cy = r.Y + r.Height / 2 - arrowH / 2;
                                // Fletxa L: base al costat esquerre del botó, vèrtex cap a l'esquerra.
                                int lx0 = r.X - 5;
                                // The left arrow's base is a vertical edge 5 px left of the
                                // button, and its tip is 22 px further left at mid-height.
                                var ptsL = new[]
                                {
                                    new Point(lx0, cy),
                                    new Point(lx0, cy + arrowH),
                                    new Point(lx0 - arrowDepth, cy + arrowH / 2)
                                };
                                // The halo triangle is 3 px larger on every side. Its base is
                                // moved 3 px toward the button and its tip 3 px further out, so it
                                // shows as a glow around the lit arrow.
                                int lxo = lx0 + 3;
                                var ptsLOut = new[]
                                {
                                    new Point(lxo, cy - 3),
                                    new Point(lxo, cy + arrowH + 3),
                                    new Point(lx0 - arrowDepth - 3, cy + arrowH / 2)
                                };
                                // The left arrow is lit when _xfrPushL is 0 and the right arrow
                                // when it is 1, so exactly one of them is lit for those two
                                // values. Any other value leaves both dark.
                                if (_xfrPushL == 0)
                                {
                                    using var blL = new SolidBrush(Color.FromArgb(80, 255, 255, 200));
                                    e.Graphics.FillPolygon(blL, ptsLOut);
                                    using var awL = new SolidBrush(Color.FromArgb(255, 255, 255, 220));
                                    e.Graphics.FillPolygon(awL, ptsL);
                                }
                                else
                                {
                                    using var bofL = new SolidBrush(Color.FromArgb(255, 35, 35, 30));
                                    e.Graphics.FillPolygon(bofL, ptsL);
                                    using var penL = new Pen(Color.FromArgb(160, 100, 100, 90), 1);
                                    e.Graphics.DrawPolygon(penL, ptsL);
                                }
                                // Fletxa R: base al costat dret del botó, vèrtex cap a la dreta.
                                int rx0 = r.Right + 5;
                                // The right arrow mirrors the left one: base 5 px right of the
                                // button, tip 22 px further right.
                                var ptsR = new[]
                                {
                                    new Point(rx0, cy),
                                    new Point(rx0, cy + arrowH),
                                    new Point(rx0 + arrowDepth, cy + arrowH / 2)
                                };
                                // As on the left, the halo base moves 3 px back toward the button,
                                // and its tip reaches 3 px past the arrow's tip.
                                int rxo = rx0 - 3;
                                var ptsROut = new[]
                                {
                                    new Point(rxo, cy - 3),
                                    new Point(rxo, cy + arrowH + 3),
                                    new Point(rx0 + arrowDepth + 3, cy + arrowH / 2)
                                };
                                // Lit/dark logic is the opposite of the left arrow. A dark arrow
                                // gets a dark fill plus a grey polygon outline.
                                if (_xfrPushL == 1)
                                {
                                    using var blR = new SolidBrush(Color.FromArgb(80, 255, 255, 200));
                                    e.Graphics.FillPolygon(blR, ptsROut);
                                    using var awR = new SolidBrush(Color.FromArgb(255, 255, 255, 220));
                                    e.Graphics.FillPolygon(awR, ptsR);
                                }
                                else
                                {
                                    using var bofR = new SolidBrush(Color.FromArgb(255, 35, 35, 30));
                                    e.Graphics.FillPolygon(bofR, ptsR);
                                    using var penR = new Pen(Color.FromArgb(160, 100, 100, 90), 1);
                                    e.Graphics.DrawPolygon(penR, ptsR);
                                }
                            }
                        }
                    }
                    // Franges animades del slider AP, retallades dins de la
                    // zona del slider.
                    {
                        // The AP slider shows scrolling stripes. The wheel offset is reduced
                        // modulo 20 because one dark plus one light 10 px stripe repeat every 20
                        // px, so offset 23 looks the same as offset 3.
                        int wheelMod = (int)(_g3kApWheelOffset % 20);
                        // The C# remainder keeps the sign of the dividend, so a negative offset is
                        // shifted into 0..19. For example, −3 becomes 17.
                        if (wheelMod < 0) wheelMod += 20;
                        // Stripes start up to 19 px above the zone. The pattern therefore always
                        // covers the zone's top edge, and the part above the zone is clipped away.
                        int stripeTopY = g3kApSliderZone.Y - wheelMod;
                        var state = e.Graphics.Save();
                        // Clipping limits the stripes to g3kApSliderZone. The graphics state saved
                        // just before is restored afterwards so the clip does not affect later
                        // drawing.
                        e.Graphics.SetClip(g3kApSliderZone);
                        using var stripeDark = new SolidBrush(Color.FromArgb(20, 20, 20));
                        using var stripeLight = new SolidBrush(Color.FromArgb(220, 220, 220));
                        int iy = stripeTopY;
                        int idx = 0;
                        // Stripes alternate dark then light starting at stripeTopY, each 10 px
                        // tall. The loop stops once a stripe would start at or below the zone's
                        // bottom.
                        while (iy < g3kApSliderZone.Bottom)
                        {
                            e.Graphics.FillRectangle(idx % 2 == 0 ? stripeDark : stripeLight,
                                g3kApSliderZone.X, iy, g3kApSliderZone.Width, 10);
                            iy += 10;
                            idx++;
                        }
                        e.Graphics.Restore(state);
                    }

                    // SW_FLAPS i SW_LGEAR en mode G3000: igual que el G1000 però
                    // amb les coordenades de la plantilla G3K
                    var flpOv3k = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_FLAPS_SW");
                    // The flaps handle is offset 30 px per unit of _g3kFlapsAnimDir. Because the
                    // overlay loop above has already run, this offset takes effect on the
                    // following paint.
                    if (flpOv3k != null)
                        flpOv3k.AnimOffsetY = _g3kFlapsAnimDir * 30;

                    // The gear handle sits 50 px up when lgearHandleUp is set and 7 px down
                    // otherwise. As with flaps, the value is applied on the next paint's overlay
                    // pass.
                    var ltOv3k = g3000OverlayImages.FirstOrDefault(o => o.Name == "G3K_LGEAR_SW");
                    if (ltOv3k != null)
                        ltOv3k.AnimOffsetY = lgearHandleUp ? -50 : 7;

                    // Trim del G3K: vídeo + barra sense transparències (mateixa lògica que G1000)
                    int trimPos3k = (int)trimFramePos % TRIM_FRAME_COUNT;
                    // trimFramePos is truncated and wrapped by TRIM_FRAME_COUNT to pick one frame
                    // of the trim-wheel animation. A null frame is skipped, and the indicator
                    // below is drawn anyway.
                    var vframe3k = trimFrames[trimPos3k];
                    if (vframe3k != null)
                    {
                        // The frame is scaled to 95% of the zone height, its width keeps the
                        // frame's aspect ratio, and it is centred in the zone. With a 400 px tall
                        // zone and a 50×200 frame, h = 380 and w = 95.
                        int h = (int)(_g3kTrimZone.Height * 0.95f);
                        int w = (int)(h * vframe3k.Width / (double)vframe3k.Height);
                        int x = _g3kTrimZone.X + (_g3kTrimZone.Width - w) / 2;
                        int y = _g3kTrimZone.Y + (_g3kTrimZone.Height - h) / 2;
                        e.Graphics.DrawImage(vframe3k, x, y, w, h);
                    }

                    int topY3k = _g3kTrimZone.Y;
                    int bottomY3k = _g3kTrimZone.Bottom;
                    // elevatorTrim in the range −1..1 is mapped to 0..1, where −1 puts the marker
                    // at the zone top, +1 at the bottom and 0 at the middle. For example, with the
                    // zone from y 1000 to 1400, a trim of 0.5 gives 0.75 and a marker at 1300.
                    float normPosit3k = (float)((elevatorTrim + 1) / 2.0);
                    int circleY3k = topY3k + (int)(normPosit3k * (bottomY3k - topY3k)) + _g3kTrimIndYOffset;
                    // centerY3k is the fixed neutral mark at the middle of the zone. It is shifted
                    // by the same _g3kTrimIndYOffset as the moving circle, so both stay aligned
                    // during calibration.
                    int centerY3k = topY3k + (int)(0.5f * (bottomY3k - topY3k)) + _g3kTrimIndYOffset;

                    using (var brush = new SolidBrush(Color.FromArgb(180, 180, 180)))
                    {
                        // A short grey bar left of the indicator column marks neutral trim, and
                        // the 17 px white circle is centred on circleY3k (its top is 8 px above
                        // it).
                        e.Graphics.FillRectangle(brush, new Rectangle(_g3kTrimIndX - 27, centerY3k, 17, 2));
                        e.Graphics.FillEllipse(Brushes.White, new Rectangle(_g3kTrimIndX, circleY3k - 8, 17, 17));
                    }
                    if (calibrationMode)
                    {
                        using var pen = new Pen(Color.Lime, 2);
                        using var font = new Font("Arial", 7);
                        using var halfTransp = new SolidBrush(Color.FromArgb(60, Color.Gray));
                        // The calibration outline around the indicator column spans the zone
                        // height plus the 17 px circle, so it encloses the circle at both ends of
                        // travel.
                        int indH = bottomY3k - topY3k + 17;
                        e.Graphics.DrawRectangle(pen, new Rectangle(_g3kTrimIndX - 2, topY3k + _g3kTrimIndYOffset - 2, 21, indH + 4));
                        e.Graphics.DrawString("G3KTRI", font, Brushes.Lime,
                            new PointF(_g3kTrimIndX, topY3k + _g3kTrimIndYOffset - 16));
                        e.Graphics.DrawRectangle(pen, new Rectangle(_g3kTrimZone.X - 2, _g3kTrimZone.Y - 2,
                            _g3kTrimZone.Width + 4, _g3kTrimZone.Height + 4));
                        e.Graphics.DrawString("G3KTRZ", font, Brushes.Lime,
                            new PointF(_g3kTrimZone.X, _g3kTrimZone.Y - 16));
                        e.Graphics.FillRectangle(halfTransp, _g3kTrimZone);
                        e.Graphics.FillRectangle(Brushes.Yellow, new Rectangle(_g3kTrimZone.Right - 7, _g3kTrimZone.Bottom - 7, 8, 8));
                    }

                    // Vídeo i indicador del trim de timó del G3K
                    int ruddFramePos3k = ((int)rudderTrimFramePos) % RUDDER_TRIM_FRAME_COUNT;
                    // Rudder trim works like elevator trim but horizontally: the frame is wrapped
                    // by RUDDER_TRIM_FRAME_COUNT and scaled to 95% of the zone width with its
                    // aspect ratio kept.
                    var ruddFrame3k = rudderTrimFrames[ruddFramePos3k];
                    if (ruddFrame3k != null)
                    {
                        int rw3k = (int)(_g3kRudderTrimZone.Width * 0.95f);
                        int rh3k = (int)(rw3k * ruddFrame3k.Height / (double)ruddFrame3k.Width);
                        int rx3k = _g3kRudderTrimZone.X + (_g3kRudderTrimZone.Width - rw3k) / 2;
                        int ry3k = _g3kRudderTrimZone.Y + (_g3kRudderTrimZone.Height - rh3k) / 2;
                        e.Graphics.DrawImage(ruddFrame3k, rx3k, ry3k, rw3k, rh3k);
                    }
                    {
                        int leftX3k = _g3kRudderTrimZone.X;
                        int rightX3k = _g3kRudderTrimZone.Right;
                        // rudderTrim in −1..1 maps across the zone from left to right. For a zone
                        // from x 2000 to 2400, a trim of −0.5 gives 0.25 and a circle centre at
                        // 2100 before the offset.
                        float ruddPos3k = (float)((rudderTrim + 1) / 2.0);
                        int circleX3k = leftX3k + (int)(ruddPos3k * (rightX3k - leftX3k)) + _g3kRudderTrimIndXOffset;
                        int centerX3k = (leftX3k + rightX3k) / 2 + _g3kRudderTrimIndXOffset;
                        using (var brush = new SolidBrush(Color.FromArgb(180, 180, 180)))
                        {
                            // The neutral mark is a vertical grey bar 36 px above the indicator
                            // row, and the circle is centred on _g3kRudderTrimIndY.
                            e.Graphics.FillRectangle(brush, new Rectangle(centerX3k - 1, _g3kRudderTrimIndY - 36, 2, 17));
                            e.Graphics.FillEllipse(Brushes.White, new Rectangle(circleX3k - 8, _g3kRudderTrimIndY - 8, 17, 17));
                        }
                        if (calibrationMode)
                        {
                            using var pen = new Pen(Color.Lime, 2);
                            using var font = new Font("Arial", 7);
                            using var halfTransp = new SolidBrush(Color.FromArgb(60, Color.Gray));
                            int indW = rightX3k - leftX3k + 17;
                            e.Graphics.DrawRectangle(pen, new Rectangle(leftX3k + _g3kRudderTrimIndXOffset - 2, _g3kRudderTrimIndY - 10, indW + 4, 20));
                            e.Graphics.DrawString("G3KRRI", font, Brushes.Lime,
                                new PointF(leftX3k + _g3kRudderTrimIndXOffset, _g3kRudderTrimIndY - 28));
                            e.Graphics.DrawRectangle(pen, new Rectangle(_g3kRudderTrimZone.X - 2, _g3kRudderTrimZone.Y - 2,
                                _g3kRudderTrimZone.Width + 4, _g3kRudderTrimZone.Height + 4));
                            e.Graphics.DrawString("G3KRRZ", font, Brushes.Lime,
                                new PointF(_g3kRudderTrimZone.X, _g3kRudderTrimZone.Y - 16));
                            e.Graphics.FillRectangle(halfTransp, _g3kRudderTrimZone);
                            e.Graphics.FillRectangle(Brushes.Yellow, new Rectangle(_g3kRudderTrimZone.Right - 7, _g3kRudderTrimZone.Bottom - 7, 8, 8));
                        }
                    }

                    // Marques del FLAPS del G3K i cercle indicador que segueix
                    // la posició del flap amb el mateix moviment que el G1000.
                    if (flapsNumPositions > 0)
                    {
                        // The flaps track has a fixed length of 193 px starting at y 450 plus the
                        // calibration offset. The top and bottom ticks are drawn at both ends.
                        int trackTopY = 450 + _g3kFlapsIndYOffset;
                        int trackBotY = trackTopY + 193;

                        int tickX3k = _g3kFlapsIndX - 21;
                        e.Graphics.FillRectangle(Brushes.White, new Rectangle(tickX3k, trackTopY, 17, 4));
                        e.Graphics.FillRectangle(Brushes.White, new Rectangle(tickX3k, trackBotY, 17, 4));

                        int npos = flapsNumPositions;
                        // Interior ticks divide the track into flapsNumPositions equal parts. With
                        // 4 positions the step is 48.25 px, giving interior ticks at +48, +96 and
                        // +144 (truncated to int). The guard above keeps this from dividing by
                        // zero.
                        float step3k = 193f / npos;
                        for (int i = 1; i < npos; i++)
                        {
                            int ty = (int)(trackTopY + step3k * i);
                            e.Graphics.FillRectangle(Brushes.White, new Rectangle(tickX3k, ty, 17, 4));
                        }

                        {
                            // The target y for lever position k is the top plus k steps. With 4
                            // positions and k = 2, that is trackTopY + 96.5.
                            _g3kFlapsCircleY_Target = trackTopY + 193f / flapsNumPositions * flapsPoscPalanca;

                            // Inicia l'animació quan canvia la posició de la palanca
                            if (flapsPoscPalanca != _g3kFlapsPoscLast)
                            {
                                // A negative _g3kFlapsPoscLast means no position has been seen
                                // yet. The circle then jumps straight to the target, so the first
                                // paint never animates from a stale position.
                                if (_g3kFlapsPoscLast < 0)
                                {
                                    _g3kFlapsCircleY_Current = _g3kFlapsCircleY_Target;
                                    _g3kFlapsAnimDurationSec = 0f;
                                }
                                else
                                {
                                    // A new move starts from wherever the circle currently is,
                                    // even when the previous move has not finished.
                                    _g3kFlapsCircleY_Start = _g3kFlapsCircleY_Current;
                                    _g3kFlapsAnimStartTime = DateTime.Now;

                                    // durada proporcional al desplaçament (8 s per tot el recorregut)
                                    float moveDist = Math.Abs(_g3kFlapsCircleY_Target - _g3kFlapsCircleY_Current);
                                    // The duration is proportional to the distance: full travel of
                                    // 193 px takes 8 s. For example, a 96.5 px move lasts 4 s, and
                                    // a move of 0 px gives a duration of 0, which the next step
                                    // treats as no animation.
                                    _g3kFlapsAnimDurationSec = 8f * (moveDist / 193f);

                                    // Assegurar-se que el timer és actiu per les animacions lentes
                                    _flapsAnimTimerG3000?.Start();
                                }
                                _g3kFlapsPoscLast = flapsPoscPalanca;
                            }

                            // Càlcul interpolació lineal
                            if (_g3kFlapsAnimDurationSec > 0f)
                            {
                                // The interpolation below advances only when a paint runs. The
                                // timer is started above while a move is in progress.
                                TimeSpan elapsedSinceStart = DateTime.Now - _g3kFlapsAnimStartTime;
                                // Progress t is elapsed time over duration, capped at 1, and the
                                // position is a straight-line blend from start to target. Once t
                                // reaches 1 the duration is reset to 0, so later paints snap
                                // exactly to the target.
                                float t3k = Math.Min((float)elapsedSinceStart.TotalSeconds / _g3kFlapsAnimDurationSec, 1.0f);
                                _g3kFlapsCircleY_Current = _g3kFlapsCircleY_Start + (_g3kFlapsCircleY_Target - _g3kFlapsCircleY_Start) * t3k;
                                // Marcar animació com acabada quan t >= 1
                                if (t3k >= 1.0f)
                                {
                                    _g3kFlapsAnimDurationSec = 0f;
                                }
                            }
                            else
                            {
                                // Animació ja acabada o no necessitada: posició exacta
                                _g3kFlapsCircleY_Current = _g3kFlapsCircleY_Target;
                            }

                            // The current y is the circle's centre. Subtracting 8 gives the top of
                            // the 17 px circle.
                            int circleTopY = (int)Math.Round(_g3kFlapsCircleY_Current) - 8;
                            e.Graphics.FillEllipse(Brushes.White, new Rectangle(
                                _g3kFlapsIndX, circleTopY, 17, 17));

                            if (calibrationMode)
                            {
                                using var pen = new Pen(Color.Lime, 2);
                                using var font = new Font("Arial", 7);
                                e.Graphics.DrawRectangle(pen, new Rectangle(_g3kFlapsIndX - 2, trackTopY - 2, 21, 193 + 21));
                                e.Graphics.DrawString("FLI", font, Brushes.Lime, new PointF(_g3kFlapsIndX, trackTopY - 16));
                            }
                        }
                    }

                    // Contorn calibratge · botons, audio, sliders
                    if (calibrationMode)
                    {
                        // Calibration layer for the overlay set: every overlay is outlined (the
                        // selected one in yellow), round overlays get a translucent cyan fill, and
                        // each is labelled with its name 15 px above BasePos.
                        using var penBtn = new Pen(Color.Cyan, 2);
                        using var penSel = new Pen(Color.Yellow, 2);
                        using var selBrush = new SolidBrush(Color.FromArgb(200, 255, 165, 0));
                        using var font = new Font("Segoe UI", 9);
                        foreach (var b in g3000OverlayImages)
                        {
                            // Selection is compared by reference, so the yellow outline goes to
                            // the exact object held in calibSelectedOverlay even if two overlays
                            // share a name.
                            Pen p = ReferenceEquals(b, calibSelectedOverlay) ? penSel : penBtn;
                            if (b.IsRound)
                            {
                                using var rbk = new SolidBrush(Color.FromArgb(70, 0, 220, 220));
                                e.Graphics.FillEllipse(rbk, b.Bounds);
                                e.Graphics.DrawEllipse(p, b.Bounds);
                            }
                            else
                                e.Graphics.DrawRectangle(p, b.Bounds);
                            // A resize handle is shown only for overlays that do not set NoResize.
                            if (!b.NoResize)
                                e.Graphics.FillRectangle(selBrush, b.ResizeHandle);
                            e.Graphics.DrawString(b.Name, font, Brushes.Cyan, new PointF(b.BasePos.X, b.BasePos.Y - 15));
                        }

                        // Marc taronja de la zona d'entrada del slider AP i contorn blanc del slider
                        using var penAp = new Pen(Color.Orange, 2);
                        using var penG3kApIn = new Pen(Color.White, 1);
                        using var fntG3kAp = new Font("Arial", 9);
                        // The slider's input zone is outlined in orange 2 px outside its bounds
                        // and labelled, and the visible stripe zone gets a separate thin white
                        // outline.
                        e.Graphics.DrawRectangle(penAp, new Rectangle(g3kApSliderInputZone.X - 2, g3kApSliderInputZone.Y - 2,
                            g3kApSliderInputZone.Width + 4, g3kApSliderInputZone.Height + 4));
                        e.Graphics.DrawString("APZ", fntG3kAp, Brushes.Orange, new PointF(g3kApSliderInputZone.X, g3kApSliderInputZone.Y - 16));
                        e.Graphics.DrawRectangle(penG3kApIn, g3kApSliderZone);
                    }

                    // Zones interactives del G3000 (ShowAllAreas)
                    if (mainSurface.ShowAllAreas)
                    {
                        // ShowAllAreas highlights every clickable region in translucent orange so
                        // the user can see where input is accepted.
                        using var areaFill = new SolidBrush(Color.FromArgb(60, Color.Orange));
                        using var areaPen = new Pen(Color.Orange, 2);
                        foreach (var o in g3000OverlayImages)
                        {
                            // An overlay is highlighted only when it has a click handler, its
                            // OnClickEnabled delegate is null or returns true, its name does not
                            // contain "RECOGN", and IsHiddenByActiveCover reports its bounds as
                            // uncovered.
                            if (o.OnClick != null && (o.OnClickEnabled?.Invoke() ?? true) && !o.Name.Contains("RECOGN") && !IsHiddenByActiveCover(o.Bounds))
                            {
                                if (o.IsRound)
                                {
                                    e.Graphics.FillEllipse(areaFill, o.Bounds);
                                    e.Graphics.DrawEllipse(areaPen, o.Bounds);
                                }
                                else
                                {
                                    e.Graphics.FillRectangle(areaFill, o.Bounds);
                                    e.Graphics.DrawRectangle(areaPen, o.Bounds);
                                }
                            }
                        }
                        // The slider input zone and both trim zones have no overlay entry, so they
                        // are highlighted separately here.
                        e.Graphics.FillRectangle(areaFill, g3kApSliderInputZone);
                        e.Graphics.DrawRectangle(areaPen, g3kApSliderInputZone);
                        var thrOv = g3000OverlayImages.FirstOrDefault(x => x.Name == "G3K_THR_HANDLE");
                        // The throttle handle's area is shown only while _thrQuadrantVisible is
                        // set, even though it is in the overlay list.
                        if (thrOv != null && _thrQuadrantVisible)
                        {
                            e.Graphics.FillRectangle(areaFill, thrOv.Bounds);
                            e.Graphics.DrawRectangle(areaPen, thrOv.Bounds);
                        }
                        e.Graphics.FillRectangle(areaFill, _g3kTrimZone);
                        e.Graphics.DrawRectangle(areaPen, _g3kTrimZone);
                        e.Graphics.FillRectangle(areaFill, _g3kRudderTrimZone);
                        e.Graphics.DrawRectangle(areaPen, _g3kRudderTrimZone);
                    }

                    // The area icon is drawn last, on top of everything else. The return then ends
                    // the paint, so none of the classic-panel drawing below runs for this branch.
                    DrawShowAreasIcon(e.Graphics);
                    return;
                }

                // From here on only the classic branch runs. Audio triangles are drawn in white
                // only while their IsActive check returns true.
                foreach (var tri in audioTriangles)
                {
                    if (tri.IsActive())
                        DrawTriangle(e.Graphics, tri.BasePos, Brushes.White);
                }

                // Marques de l'indicador de flaps al costat del SW_FLAPS.
                int ticksCenterX = flapsIndX - 25;

                // Primera i última marca
                e.Graphics.FillRectangle(Brushes.White,
                    new Rectangle(ticksCenterX, 1589 + flapsIndYOffset, 20, 5));
                // The top and bottom flaps ticks at 1589 and 1824 are drawn even when
                // flapsNumPositions is 0, so the track ends are always visible.
                e.Graphics.FillRectangle(Brushes.White,
                    new Rectangle(ticksCenterX, 1824 + flapsIndYOffset, 20, 5));

                // Marques per a cada posició de flaps
                if (flapsNumPositions > 0)
                {
                    // The loop draws numTicks + 1 ticks from 445 + 1144 = 1589 down to 1589 + 235
                    // = 1824. It therefore redraws both end ticks as well as the interior ones.
                    int numTicks = flapsNumPositions;
                    // With 4 positions the step is 58.75 px, so the ticks fall at 1589, 1647,
                    // 1706, 1765 and 1824 (truncated to int), plus flapsIndYOffset.
                    float step = 235f / numTicks;
                    for (int t = 0; t <= numTicks; t++)
                    {
                        int ty = (int)(445 + step * t) + 1144 + flapsIndYOffset;
                        e.Graphics.FillRectangle(Brushes.White, new Rectangle(ticksCenterX, ty, 20, 5));
                    }
                }

                // The grey neutral mark for the elevator trim sits at a fixed y of 1758 plus the
                // offset, 32 px left of the indicator column.
                using var trimBrush = new SolidBrush(Color.FromArgb(180, 180, 180));
                e.Graphics.FillRectangle(trimBrush, new Rectangle(trimIndX - 32, 1758 + trimIndYOffset, 20, 2));

                // Cercle indicador de flaps
                if (flapsNumPositions > 0)
                {
                    // The flaps circle moves between fixed y values 1594 and 1824, a 230 px range,
                    // independent of the tick spacing above.
                    int circleWidth = 20;
                    int circleHeight = 20;
                    float Adalt = 1594;
                    float Abaix = 1824;
                    float range = Abaix - Adalt;
                    float step = range / flapsNumPositions;

                    // The target y for position k is Adalt plus k equal steps. With 4 positions
                    // and k = 1, that is 1594 + 57.5 = 1651.5.
                    flapsCircleY_Target = Adalt + step * flapsPoscPalanca;

                    // Inicia l'animació quan canvia la posició de la palanca
                    if (flapsPoscPalanca != flapsPoscPalanca_Last)
                    {
                        // flapsPoscPalanca_Last below 0 marks the first sighting of a lever
                        // position, so the circle jumps to the target with no animation.
                        if (flapsPoscPalanca_Last < 0)
                        {
                            flapsCircleY_Current = flapsCircleY_Target;
                            flapsAnimDurationSec = 0;
                        }
                        else
                        {
                            // The new move starts from the circle's current interpolated y, so
                            // reversing mid-travel continues smoothly from where it is.
                            flapsCircleY_Start = flapsCircleY_Current;
                            flapsAnimStartTime = DateTime.Now;

                            // durada proporcional al desplaçament (8 s per tot el recorregut)
                            float moveDist = Math.Abs(flapsCircleY_Target - flapsCircleY_Current);
                            // The duration scales with the distance over the 230 px range, so full
                            // travel takes 8 s. A 115 px move takes 4 s.
                            flapsAnimDurationSec = 8.0f * (moveDist / (Abaix - Adalt));

                            // Assegurar-se que el timer és actiu per les animacions lentes
                            _flapsAnimTimerG1000?.Start();
                        }
                        flapsPoscPalanca_Last = flapsPoscPalanca;
                    }

                    // Càlcul interpolació lineal
                    if (flapsAnimDurationSec > 0)
                    {
                        TimeSpan elapsedSinceStart = DateTime.Now - flapsAnimStartTime;
                        // Progress is capped at 1, and the position is a linear blend of start and
                        // target. Reaching 1 clears the duration, so later paints take the
                        // exact-target branch.
                        float t = Math.Min((float)elapsedSinceStart.TotalSeconds / flapsAnimDurationSec, 1.0f);
                        flapsCircleY_Current = flapsCircleY_Start + (flapsCircleY_Target - flapsCircleY_Start) * t;

                        // Marcar animació com acabada quan t >= 1
                        if (t >= 1.0f)
                        {
                            flapsAnimDurationSec = 0;
                        }
                    }
                    else
                    {
                        // Animació ja acabada o no necessitada: posició exacta
                        flapsCircleY_Current = flapsCircleY_Target;
                    }

                    // The offset is added here at draw time instead of being stored in the y
                    // values, so changing flapsIndYOffset moves the circle without restarting the
                    // animation.
                    int circleTopY = (int)Math.Round(flapsCircleY_Current) - circleHeight / 2 + flapsIndYOffset;
                    e.Graphics.FillEllipse(Brushes.White, new Rectangle(flapsIndX, circleTopY, circleWidth, circleHeight));

                    if (calibrationMode)
                    {
                        // The calibration outline spans the circle's travel plus one circle
                        // height, so it encloses the circle at both ends.
                        int cy = (int)Adalt + flapsIndYOffset;
                        int ch = (int)range + circleHeight;
                        using var pen = new Pen(Color.Lime, 2);
                        using var font = new Font("Arial", 7);
                        e.Graphics.DrawRectangle(pen, new Rectangle(flapsIndX - 2, cy - 2, circleWidth + 4, ch + 4));
                        e.Graphics.DrawString("FLI", font, Brushes.Lime, new PointF(flapsIndX, cy - 16));
                    }
                }

                // Trim Slider (video + tall sense transparencia)
                int trimPos = (int)trimFramePos % TRIM_FRAME_COUNT;
                // Same trim-frame choice as in the other branch: the frame position is wrapped by
                // TRIM_FRAME_COUNT, and a null frame is skipped.
                var frame = trimFrames[trimPos];
                if (frame != null)
                {
                    // The frame is scaled to 95% of trimZone's height, its aspect ratio is kept,
                    // and it is centred in the zone.
                    int h = (int)(trimZone.Height * 0.95f);
                    int w = (int)(h * frame.Width / (double)frame.Height);
                    int x = trimZone.X + (trimZone.Width - w) / 2;
                    int y = trimZone.Y + (trimZone.Height - h) / 2;
                    e.Graphics.DrawImage(frame, x, y, w, h);
                }
                // Cercle indicador del trim
                int topY = 1537;
                // The elevator indicator moves over a fixed 439 px span from y 1537 to 1976.
                int bottomY = 1976;
                float normPosit = (float)((elevatorTrim + 1) / 2.0);
                // Trim −1 places the circle centre at 1537, +1 at 1976, and 0 at 1537 + 219 =
                // 1756, near the neutral mark at 1758 (all plus trimIndYOffset).
                int circleY = topY + (int)(normPosit * (bottomY - topY)) + trimIndYOffset;
                // The 20 px circle's top is 10 px above circleY, so circleY is its centre.
                e.Graphics.FillEllipse(Brushes.White, new Rectangle(trimIndX, circleY - 10, 20, 20));
                if (calibrationMode)
                {
                    int ty = topY + trimIndYOffset;
                    int th = bottomY - topY + 20;
                    using var pen = new Pen(Color.Lime, 2);
                    using var font = new Font("Arial", 7);
                    e.Graphics.DrawRectangle(pen, new Rectangle(trimIndX - 2, ty - 2, 24, th + 4));
                    e.Graphics.DrawString("TRI", font, Brushes.Lime, new PointF(trimIndX, ty - 16));
                    e.Graphics.DrawRectangle(pen, new Rectangle(trimZone.X - 2, trimZone.Y - 2, trimZone.Width + 4, trimZone.Height + 4));
                    e.Graphics.DrawString("TRZ", font, Brushes.Lime, new PointF(trimZone.X, trimZone.Y - 16));
                    if (_g3000Active)
                    {
                        using var penApz = new Pen(Color.Cyan, 2);
                        e.Graphics.DrawRectangle(penApz, new Rectangle(g3kApSliderZone.X - 2, g3kApSliderZone.Y - 2,
                            g3kApSliderZone.Width + 4, g3kApSliderZone.Height + 4));
                        e.Graphics.DrawString("APZ", font, Brushes.Cyan, new PointF(g3kApSliderZone.X, g3kApSliderZone.Y - 16));
                    }
                }

                // Rudder trim: vídeo i indicador
                int ruddPos = ((int)rudderTrimFramePos) % RUDDER_TRIM_FRAME_COUNT;
                // Rudder-trim frame selection wraps by RUDDER_TRIM_FRAME_COUNT, the same way as
                // the elevator frames.
                var ruddFrame = rudderTrimFrames[ruddPos];
                if (ruddFrame != null)
                {
                    // The frame is scaled to 95% of the zone width, its aspect ratio is kept, and
                    // it is centred both ways in rudderTrimZone.
                    int rw = (int)(rudderTrimZone.Width * 0.95f);
                    int rh = (int)(rw * ruddFrame.Height / (double)ruddFrame.Width);
                    int rx = rudderTrimZone.X + (rudderTrimZone.Width - rw) / 2;
                    int ry = rudderTrimZone.Y + (rudderTrimZone.Height - rh) / 2;
                    e.Graphics.DrawImage(ruddFrame, rx, ry, rw, rh);
                }

                // The rudder indicator travels horizontally over a fixed 450 px span from x 2760
                // to 3210.
                int rudLeftX = 2760;
                int rudRightX = 3210;
                float rudPos = (float)((rudderTrim + 1) / 2.0);
                // Rudder trim −1 places the circle centre at 2760, +1 at 3210, and 0 at 2985 (each
                // plus rudderTrimIndXOffset).
                int rudCircleX = rudLeftX + (int)(rudPos * (rudRightX - rudLeftX)) + rudderTrimIndXOffset;
                int rudCenterX = (rudLeftX + rudRightX) / 2 + rudderTrimIndXOffset;

                using (var brush = new SolidBrush(Color.FromArgb(180, 180, 180)))
                {
                    // The grey neutral bar is centred on the span's midpoint, 42 px above the
                    // indicator row. The circle's centre sits on rudderTrimIndY.
                    e.Graphics.FillRectangle(brush, new Rectangle(rudCenterX - 1, rudderTrimIndY - 42, 2, 20));
                    e.Graphics.FillEllipse(Brushes.White, new Rectangle(rudCircleX - 10, rudderTrimIndY - 10, 20, 20));
                }
                if (calibrationMode)
                {
                    // stripLeftX holds the left x of the rudder track.
                    int stripLeftX = rudLeftX + rudderTrimIndXOffset;
                    int stripW = rudRightX - rudLeftX + 20;
                    using var pen = new Pen(Color.Lime, 2);
                    using var font = new Font("Arial", 7);
                    e.Graphics.DrawRectangle(pen, new Rectangle(stripLeftX - 2, rudderTrimIndY - 10, stripW + 4, 20));
                    e.Graphics.DrawString("RRI", font, Brushes.Lime, new PointF(stripLeftX, rudderTrimIndY - 28));
                    e.Graphics.DrawRectangle(pen, new Rectangle(rudderTrimZone.X - 2, rudderTrimZone.Y - 2, rudderTrimZone.Width + 4, rudderTrimZone.Height + 4));
                    e.Graphics.DrawString("RRZ", font, Brushes.Lime, new PointF(rudderTrimZone.X, rudderTrimZone.Y - 16));
                }

                // Animació del SW_FLAPS
                {
                    // The flaps handle offset is 30 px per unit of flapsAnimDir. It is stored in
                    // flapsAnimOffsetY and also applied to the SW_FLAPS overlay before the draw
                    // loop, so it shows in this same paint.
                    int fa = flapsAnimDir * 30;
                    flapsAnimOffsetY = fa;
                    var fOv = overlayImages.FirstOrDefault(o => o.Name == "SW_FLAPS");
                    if (fOv != null) fOv.AnimOffsetY = fa;
                }
                // SW_LGEAR cap amunt o cap avall segons la posició de la maneta
                {
                    // The gear handle moves 50 px up when lgearHandleUp is set and 7 px down
                    // otherwise, applied before the loop below draws it.
                    var lgOv = overlayImages.FirstOrDefault(o => o.Name == "SW_LGEAR");
                    if (lgOv != null) lgOv.AnimOffsetY = lgearHandleUp ? -50 : 7;
                }

                // Dibuixa tots els overlays
                foreach (var ov in overlayImages)
                {
                    // These names are drawn later with their own rotation, so the plain pass skips
                    // them to avoid an unrotated duplicate.
                    if (ov.Name == "SW_PBRAKE" ||
                        ov.Name == "SW_IGNITION" || ov.Name == "SW_IGNITION2" ||
                        ov.Name == "SW_FUEL1" || ov.Name == "SW_FUEL2" ||
                        ov.Name == "SW_SE_SELECTOR")
                        continue; // es dibuixen més avall amb el seu propi angle
                    if (ov.Img == null) continue;
                    // As in the other branch, a null ShowWhen counts as visible here. Calibration
                    // mode draws every overlay that has an image.
                    if (!calibrationMode && (!(ov.ShowWhen?.Invoke() ?? true)))
                        continue;
                    e.Graphics.DrawImage(ov.Img, ov.AnimatedBounds);
                }

                // Overlay DA40 FUEL TRANSF · fons (28,28,28) i text blanc negreta.
                var daFuelOv = overlayImages.FirstOrDefault(o => o.Name == "SW_DA40_FUELTRANSF_LBL");
                // Text labels differ from image overlays in one rule: with a null ShowWhen they
                // are hidden outside calibration (?? false). A text label is shown only when
                // calibrationMode is on or its ShowWhen returns true.
                if (daFuelOv != null && (calibrationMode || (daFuelOv.ShowWhen?.Invoke() ?? false)))
                {
                    using var bg = new SolidBrush(Color.FromArgb(28, 28, 28));
                    e.Graphics.FillRectangle(bg, daFuelOv.Bounds);
                    // Label fonts are sized in pixels (GraphicsUnit.Pixel), so their size follows
                    // the canvas transform rather than the system DPI.
                    using var font = new Font("Arial Narrow", 27, FontStyle.Bold, GraphicsUnit.Pixel);
                    using var fmt = new StringFormat { Alignment = StringAlignment.Center,
                                                        LineAlignment = StringAlignment.Center };
                    e.Graphics.DrawString("FUEL TRANSF", font,
                        Brushes.White, daFuelOv.Bounds, fmt);
                }

                // Overlay Caravan ALT GEN 2 · mateix patró que el
                // DA40 _FUELTRANSF_LBL.
                var genOv = overlayImages.FirstOrDefault(o => o.Name == "SW_CARAVAN_ALTGEN2_LBL");
                // Each label block paints an opaque dark rectangle over the overlay's Bounds
                // first, so the text replaces whatever artwork is beneath, then centres the text
                // both ways.
                if (genOv != null && (calibrationMode || (genOv.ShowWhen?.Invoke() ?? false)))
                {
                    using var bg = new SolidBrush(Color.FromArgb(28, 28, 28));
                    e.Graphics.FillRectangle(bg, genOv.Bounds);
                    using var font = new Font("Arial Narrow", 32, FontStyle.Bold, GraphicsUnit.Pixel);
                    using var fmt = new StringFormat { Alignment = StringAlignment.Center,
                                                       LineAlignment = StringAlignment.Center };
                    // The embedded newline splits the text into two centred lines inside the same
                    // rectangle.
                    e.Graphics.DrawString("STBY\nALT PWR", font,
                        Brushes.White, genOv.Bounds, fmt);
                }

                // Overlay ESS BUS DA40 · mateix patró (2 línies amb \n).
                var essOv = overlayImages.FirstOrDefault(o => o.Name == "SW_DA40_ESSBUS_LBL");
                if (essOv != null && (calibrationMode || (essOv.ShowWhen?.Invoke() ?? false)))
                {
                    using var bg = new SolidBrush(Color.FromArgb(28, 28, 28));
                    e.Graphics.FillRectangle(bg, essOv.Bounds);
                    using var font = new Font("Arial Narrow", 32, FontStyle.Bold, GraphicsUnit.Pixel);
                    using var fmt = new StringFormat { Alignment = StringAlignment.Center,
                                                       LineAlignment = StringAlignment.Center };
                    e.Graphics.DrawString("ESS\nBUS", font,
                        Brushes.White, essOv.Bounds, fmt);
                }

                // Textos interruptor Caravan ALT GEN 1 (RESET/ON/TRIP).
                foreach (var (name, txt) in new[] {
                    ("SW_CARAVAN_ALTGEN1_LBL_RESET", "RESET"),
                    ("SW_CARAVAN_ALTGEN1_LBL_ON",    "ON"),
                    ("SW_CARAVAN_ALTGEN1_LBL_TRIP",  "TRIP")})
                {
                    // Table-driven labels: each name/text pair goes through the same visibility
                    // rule, background and 22 px bold centred text. A name with no overlay in the
                    // list is skipped.
                    var ov = overlayImages.FirstOrDefault(o => o.Name == name);
                    if (ov != null && (calibrationMode || (ov.ShowWhen?.Invoke() ?? false)))
                    {
                        using var bg = new SolidBrush(Color.FromArgb(28, 28, 28));
                        e.Graphics.FillRectangle(bg, ov.Bounds);
                        using var font = new Font("Arial Narrow", 22, FontStyle.Bold, GraphicsUnit.Pixel);
                        using var fmt = new StringFormat { Alignment = StringAlignment.Center,
                                                           LineAlignment = StringAlignment.Center };
                        e.Graphics.DrawString(txt, font,
                            Brushes.White, ov.Bounds, fmt);
                    }
                }

                // Overlay Caravan FUEL BOOST.
                var boostOv = overlayImages.FirstOrDefault(o => o.Name == "SW_CARAVAN_FUELBOOST_LBL");
                if (boostOv != null && (calibrationMode || (boostOv.ShowWhen?.Invoke() ?? false)))
                {
                    using var bg = new SolidBrush(Color.FromArgb(28, 28, 28));
                    e.Graphics.FillRectangle(bg, boostOv.Bounds);
                    using var font = new Font("Arial Narrow", 32, FontStyle.Bold, GraphicsUnit.Pixel);
                    using var fmt = new StringFormat { Alignment = StringAlignment.Center,
                                                       LineAlignment = StringAlignment.Center };
                    e.Graphics.DrawString("FUEL BOOST", font,
                        Brushes.White, boostOv.Bounds, fmt);
                }

                // Overlay DA62 MASTER · 30,30,30 opac.
                var daMtrOv = overlayImages.FirstOrDefault(o => o.Name == "SW_DA62_MASTER_LBL");
                if (daMtrOv != null && (calibrationMode || (daMtrOv.ShowWhen?.Invoke() ?? false)))
                {
                    using var bg = new SolidBrush(Color.FromArgb(30, 30, 30));
                    e.Graphics.FillRectangle(bg, daMtrOv.Bounds);
                    using var font = new Font("Arial Narrow", 32, FontStyle.Bold, GraphicsUnit.Pixel);
                    using var fmt = new StringFormat { Alignment = StringAlignment.Center,
                                                        LineAlignment = StringAlignment.Center };
                    e.Graphics.DrawString("MASTER", font,
                        Brushes.White, daMtrOv.Bounds, fmt);
                }

                // Cover (30,30,30) del MASTER del DA62.
                var daMtrCov = overlayImages.FirstOrDefault(o => o.Name == "SW_DA62_MASTER_COVER");
                // Cover blocks paint only the opaque rectangle, with no text, hiding the artwork
                // under the overlay's Bounds.
                if (daMtrCov != null && (calibrationMode || (daMtrCov.ShowWhen?.Invoke() ?? false)))
                {
                    using var bg = new SolidBrush(Color.FromArgb(30, 30, 30));
                    e.Graphics.FillRectangle(bg, daMtrCov.Bounds);
                }

                // Versió 2 · LBL + COVER del Master.
                var daMtrOv2 = overlayImages.FirstOrDefault(o => o.Name == "SW_DA62_MASTER_LBL_2");
                // A second label and cover pair with the same look, under names ending in _2.
                if (daMtrOv2 != null && (calibrationMode || (daMtrOv2.ShowWhen?.Invoke() ?? false)))
                {
                    using var bg = new SolidBrush(Color.FromArgb(30, 30, 30));
                    e.Graphics.FillRectangle(bg, daMtrOv2.Bounds);
                    using var font = new Font("Arial Narrow", 32, FontStyle.Bold, GraphicsUnit.Pixel);
                    using var fmt = new StringFormat { Alignment = StringAlignment.Center,
                                                        LineAlignment = StringAlignment.Center };
                    e.Graphics.DrawString("MASTER", font,
                        Brushes.White, daMtrOv2.Bounds, fmt);
                }
                var daMtrCov2 = overlayImages.FirstOrDefault(o => o.Name == "SW_DA62_MASTER_COVER_2");
                if (daMtrCov2 != null && (calibrationMode || (daMtrCov2.ShowWhen?.Invoke() ?? false)))
                {
                    using var bg = new SolidBrush(Color.FromArgb(30, 30, 30));
                    e.Graphics.FillRectangle(bg, daMtrCov2.Bounds);
                }

                // Títol del DA62 · fons (30,30,30) opac, text en cursiva.
                var daTlOv = overlayImages.FirstOrDefault(o => o.Name == "SW_DA62_TITLE_LBL");
                if (daTlOv != null && (calibrationMode || (daTlOv.ShowWhen?.Invoke() ?? false)))
                {
                    using var bg = new SolidBrush(Color.FromArgb(30, 30, 30));
                    e.Graphics.FillRectangle(bg, daTlOv.Bounds);
                    // Title labels use a 40 px italic face instead of the bold face used by switch
                    // labels.
                    using var font = new Font("Arial Narrow", 40, FontStyle.Italic,
                                               GraphicsUnit.Pixel);
                    using var fmt = new StringFormat { Alignment = StringAlignment.Center,
                                                        LineAlignment = StringAlignment.Center };
                    e.Graphics.DrawString("Diamond DA-62", font,
                        Brushes.White, daTlOv.Bounds, fmt);
                }

                // Títol del DA40NG · fons (30,30,30) opac, text en cursiva.
                var da40TlOv = overlayImages.FirstOrDefault(o => o.Name == "SW_DA40_TITLE_LBL");
                if (da40TlOv != null && (calibrationMode || (da40TlOv.ShowWhen?.Invoke() ?? false)))
                {
                    using var bg = new SolidBrush(Color.FromArgb(30, 30, 30));
                    e.Graphics.FillRectangle(bg, da40TlOv.Bounds);
                    using var font = new Font("Arial Narrow", 40, FontStyle.Italic,
                                               GraphicsUnit.Pixel);
                    using var fmt = new StringFormat { Alignment = StringAlignment.Center,
                                                        LineAlignment = StringAlignment.Center };
                    e.Graphics.DrawString("Diamond DA40", font,
                        Brushes.White, da40TlOv.Bounds, fmt);
                }

                // Títol del Cessna Caravan · text en cursiva sobre rectangle opac.
                var crTlOv = overlayImages.FirstOrDefault(o => o.Name == "SW_CARAVAN_TITLE_LBL");
                if (crTlOv != null && (calibrationMode || (crTlOv.ShowWhen?.Invoke() ?? false)))
                {
                    using var bg = new SolidBrush(Color.FromArgb(30, 30, 30));
                    e.Graphics.FillRectangle(bg, crTlOv.Bounds);
                    using var font = new Font("Arial Narrow", 40, FontStyle.Italic,
                                               GraphicsUnit.Pixel);
                    using var fmt = new StringFormat { Alignment = StringAlignment.Center,
                                                        LineAlignment = StringAlignment.Center };
                    e.Graphics.DrawString("Cessna Caravan", font,
                        Brushes.White, crTlOv.Bounds, fmt);
                }

                // GENERATOR del Cessna Caravan · 2 línies ("GENE/RATOR"),
                // mateixa font que STBY ALT PWR.
                var cgOv = overlayImages.FirstOrDefault(o => o.Name == "SW_CARAVAN_GENERATOR_LBL");
                // Uses the 32 px bold face, the same as the other two-line labels above.
                if (cgOv != null && (calibrationMode || (cgOv.ShowWhen?.Invoke() ?? false)))
                {
                    using var bg = new SolidBrush(Color.FromArgb(28, 28, 28));
                    e.Graphics.FillRectangle(bg, cgOv.Bounds);
                    using var font = new Font("Arial Narrow", 32, FontStyle.Bold, GraphicsUnit.Pixel);
                    using var fmt = new StringFormat { Alignment = StringAlignment.Center,
                                                        LineAlignment = StringAlignment.Center };
                    e.Graphics.DrawString("GENE\nRATOR", font,
                        Brushes.White, cgOv.Bounds, fmt);
                }

                // Textos interruptors Caravan FUEL BOOST (3 posicions).
                foreach (var (name, txt) in new[] {
                    ("SW_CARAVAN_FUELBOOST_LBL_ON",   "ON"),
                    ("SW_CARAVAN_FUELBOOST_LBL_OFF",  "OFF"),
                    ("SW_CARAVAN_FUELBOOST_LBL_NORM", "NORM")})
                {
                    // Same table pattern as the earlier three-position labels: opaque background,
                    // then 22 px bold centred text.
                    var ov = overlayImages.FirstOrDefault(o => o.Name == name);
                    if (ov != null && (calibrationMode || (ov.ShowWhen?.Invoke() ?? false)))
                    {
                        using var bg = new SolidBrush(Color.FromArgb(28, 28, 28));
                        e.Graphics.FillRectangle(bg, ov.Bounds);
                        using var font = new Font("Arial Narrow", 22, FontStyle.Bold, GraphicsUnit.Pixel);
                        using var fmt = new StringFormat { Alignment = StringAlignment.Center,
                                                           LineAlignment = StringAlignment.Center };
                        e.Graphics.DrawString(txt, font,
                            Brushes.White, ov.Bounds, fmt);
                    }
                }
                // Textos STARTER del Caravan (START/OFF/MOTOR).
                foreach (var (name, txt) in new[] {
                    ("SW_CARAVAN_STARTER1_LBL_START", "START"),
                    ("SW_CARAVAN_STARTER1_LBL_OFF",   "OFF"),
                    ("SW_CARAVAN_STARTER1_LBL_MOTOR", "MOTOR")})
                {
                    var ov = overlayImages.FirstOrDefault(o => o.Name == name);
                    if (ov != null && (calibrationMode || (ov.ShowWhen?.Invoke() ?? false)))
                    {
                        // These labels have no background fill, so the text is drawn straight over
                        // the panel artwork, and the size is 19.8 px instead of 22 px.
                        using var font = new Font("Arial Narrow", 19.8f, FontStyle.Bold, GraphicsUnit.Pixel);
                        using var fmt = new StringFormat { Alignment = StringAlignment.Center,
                                                           LineAlignment = StringAlignment.Center };
                        e.Graphics.DrawString(txt, font,
                            Brushes.White, ov.Bounds, fmt);
                    }
                }
                // Textos IGNITION (ON/NORM).
                foreach (var (name, txt) in new[] {
                    ("SW_CARAVAN_IGNITION1_LBL_ON",   "ON"),
                    ("SW_CARAVAN_IGNITION1_LBL_NORM", "NORM")})
                {
                    var ov = overlayImages.FirstOrDefault(o => o.Name == name);
                    if (ov != null && (calibrationMode || (ov.ShowWhen?.Invoke() ?? false)))
                    {
                        using var font = new Font("Arial Narrow", 19.8f, FontStyle.Bold, GraphicsUnit.Pixel);
                        using var fmt = new StringFormat { Alignment = StringAlignment.Center,
                                                           LineAlignment = StringAlignment.Center };
                        e.Graphics.DrawString(txt, font,
                            Brushes.White, ov.Bounds, fmt);
                    }
                }

                // Overlay FUEL TANK SELECTORS (2 línies manuals amb \n).
                var seLblOv = overlayImages.FirstOrDefault(o => o.Name == "SW_CARAVAN_FUELTANK_SELECTORS_LBL");
                // Largest label face (48 px). The two lines come from the embedded newline.
                if (seLblOv != null && (calibrationMode || (seLblOv.ShowWhen?.Invoke() ?? false)))
                {
                    using var bg = new SolidBrush(Color.FromArgb(25, 25, 25));
                    e.Graphics.FillRectangle(bg, seLblOv.Bounds);
                    using var font = new Font("Arial Narrow", 48, FontStyle.Bold, GraphicsUnit.Pixel);
                    using var fmt = new StringFormat { Alignment = StringAlignment.Center,
                                                        LineAlignment = StringAlignment.Center };
                    e.Graphics.DrawString("FUEL TANK\nSELECTORS", font,
                        Brushes.White, seLblOv.Bounds, fmt);
                }

                // Cover del SELECTOR (23,23,23).
                var seCoverOv = overlayImages.FirstOrDefault(o => o.Name == "SW_SE_SELECTOR_COVER");
                // Drawn after the plain overlay pass but before the selector image itself, so the
                // rotated selector further down appears on top of this cover.
                if (seCoverOv != null && (calibrationMode || (seCoverOv.ShowWhen?.Invoke() ?? false)))
                {
                    using var bg = new SolidBrush(Color.FromArgb(23, 23, 23));
                    e.Graphics.FillRectangle(bg, seCoverOv.Bounds);
                }

                // Overlays LBL del SELECTOR (fons 23,23,23).
                for (int slot = 1; slot <= 3; slot++)
                {
                    // The slot number is copied into a local that both the name lookup lambda and
                    // the SeSelectorLabelText call use, so each label is paired with its own
                    // slot's text.
                    int labelSlot = slot;
                    var lblOv = overlayImages.FirstOrDefault(o => o.Name == $"SW_SE_LBL_{labelSlot}");
                    if (lblOv != null && (calibrationMode || (lblOv.ShowWhen?.Invoke() ?? false)))
                    {
                        using var bg = new SolidBrush(Color.FromArgb(23, 23, 23));
                        e.Graphics.FillRectangle(bg, lblOv.Bounds);
                        using var font = new Font("Arial Narrow", 27, FontStyle.Bold, GraphicsUnit.Pixel);
                        using var fmt = new StringFormat { Alignment = StringAlignment.Center,
                                                            LineAlignment = StringAlignment.Center };
                        // The label text for each of the three slots comes from
                        // SeSelectorLabelText, so these captions can change with state, unlike the
                        // fixed strings above.
                        e.Graphics.DrawString(SeSelectorLabelText(labelSlot), font,
                            Brushes.White, lblOv.Bounds, fmt);
                    }
                }

                // Títol del SELECTOR (sense fons).
                var seTitleOv = overlayImages.FirstOrDefault(o => o.Name == "SW_SE_TITLE_LBL");
                if (seTitleOv != null && (calibrationMode || (seTitleOv.ShowWhen?.Invoke() ?? false)))
                {
                    using var font = new Font("Arial", 34, FontStyle.Bold, GraphicsUnit.Pixel);
                    using var fmt = new StringFormat { Alignment = StringAlignment.Center,
                                                        LineAlignment = StringAlignment.Center };
                    e.Graphics.DrawString("TANK FUEL SELECTOR", font,
                        Brushes.White, seTitleOv.Bounds, fmt);
                }

                // Selector de combustible: gira segons la posició i marca
                // tres traços a -30/0/+30 graus.
                var seOv = overlayImages.FirstOrDefault(o => o.Name == "SW_SE_SELECTOR");
                // Unlike the other rotated switches, this one also follows the label visibility
                // rule: with a null ShowWhen it is hidden outside calibration.
                if (seOv?.Img != null && (calibrationMode || (seOv.ShowWhen?.Invoke() ?? false)))
                {
                    // The rotation is (seSelectorPos − 1) × 30 + 31 degrees clockwise, so
                    // positions 1, 2 and 3 give 31°, 61° and 91°.
                    float angle = (seSelectorPos - 1) * 30 + 30 + 1;
                    // As with the other rotated switches, the drawn size comes from ZoomWidth and
                    // AspectRatio, and the centre of that box is the pivot.
                    float sw = seOv.ZoomWidth;
                    float sh = sw / seOv.AspectRatio;
                    float cx = seOv.BasePos.X + sw / 2;
                    float cy = seOv.BasePos.Y + sh / 2;
                    var state = e.Graphics.Save();
                    e.Graphics.TranslateTransform(cx, cy);
                    e.Graphics.RotateTransform(angle);
                    e.Graphics.DrawImage(seOv.Img, -sw / 2, -sh / 2, sw, sh);
                    e.Graphics.Restore(state);
                    // The three grey tick marks are drawn after Restore, so they stay fixed at
                    // −30°, 0° and +30° from straight up while the knob image turns.
                    using var pen = new Pen(Color.FromArgb(200, 200, 200), 5);
                    // Each tick runs outward from 8 px beyond the knob's half-width, for 18% of
                    // the knob width. With sw = 100 that is from radius 58 to radius 76.
                    float rOuter = sw / 2 + 8;
                    float rInner = rOuter + sw * 0.18f;
                    foreach (var offs in new float[] { -30, 0, 30 })
                    {
                        double rad = offs * Math.PI / 180.0;
                        float sx = (float)Math.Sin(rad);
                        // Sine for x and negative cosine for y make 0° point straight up on a
                        // canvas whose y grows downward. For example, +30° points up and to the
                        // right.
                        float sy = (float)-Math.Cos(rad);
                        var pt1 = new PointF(cx + sx * rOuter, cy + sy * rOuter);
                        var pt2 = new PointF(cx + sx * rInner, cy + sy * rInner);
                        e.Graphics.DrawLine(pen, pt1, pt2);
                    }
                }

                // Textos BONANZA FUEL PUMP (OFF / LO / HI) amb fons 23,23,23
                foreach (var (name, txt) in new[] {
                    ("SW_BONANZA_FUELPUMP_LBL_OFF",   "OFF"),
                    ("SW_BONANZA_FUELPUMP_LBL_LO",    "LO"),
                    ("SW_BONANZA_FUELPUMP_LBL_HI",    "HI")})
                {
                    // Same table pattern with a (23,23,23) background and 22 px bold centred text.
                    var ov = overlayImages.FirstOrDefault(o => o.Name == name);
                    if (ov != null && (calibrationMode || (ov.ShowWhen?.Invoke() ?? false)))
                    {
                        using var bg = new SolidBrush(Color.FromArgb(23, 23, 23));
                        e.Graphics.FillRectangle(bg, ov.Bounds);
                        using var font = new Font("Arial Narrow", 22, FontStyle.Bold, GraphicsUnit.Pixel);
                        using var fmt = new StringFormat { Alignment = StringAlignment.Center,
                                                           LineAlignment = StringAlignment.Center };
                        e.Graphics.DrawString(txt, font,
                            Brushes.White, ov.Bounds, fmt);
                    }
                }

                // Textos BARON FUEL PUMP (OFF/LO/HI × 2) amb fons 23,23,23
                foreach (var (name, txt) in new[] {
                    ("SW_BARON_FUELPUMP1_LBL_OFF",   "OFF"),
                    ("SW_BARON_FUELPUMP1_LBL_LO",    "LO"),
                    ("SW_BARON_FUELPUMP1_LBL_HI",    "HI"),
                    ("SW_BARON_FUELPUMP2_LBL_OFF",   "OFF"),
                    ("SW_BARON_FUELPUMP2_LBL_LO",    "LO"),
                    ("SW_BARON_FUELPUMP2_LBL_HI",    "HI")})
                {
                    // Two pumps times three labels. The same captions repeat, and each is bound to
                    // its own overlay name.
                    var ov = overlayImages.FirstOrDefault(o => o.Name == name);
                    if (ov != null && (calibrationMode || (ov.ShowWhen?.Invoke() ?? false)))
                    {
                        using var bg = new SolidBrush(Color.FromArgb(23, 23, 23));
                        e.Graphics.FillRectangle(bg, ov.Bounds);
                        using var font = new Font("Arial Narrow", 22, FontStyle.Bold, GraphicsUnit.Pixel);
                        using var fmt = new StringFormat { Alignment = StringAlignment.Center,
                                                           LineAlignment = StringAlignment.Center };
                        e.Graphics.DrawString(txt, font,
                            Brushes.White, ov.Bounds, fmt);
                    }
                }

                // Textos CIRRUS FUEL PUMP (3 pos: PRIME/OFF/BOOST)
                foreach (var (name, txt) in new[] {
                    ("SW_CIRRUS_FUELPUMP_LBL_PRIME",   "PRIME"),
                    ("SW_CIRRUS_FUELPUMP_LBL_OFF",     "OFF"),
                    ("SW_CIRRUS_FUELPUMP_LBL_BOOST",   "BOOST")})
                {
                    // Same pattern and face as the other pump labels: visibility rule, dark fill,
                    // centred text.
                    var ov = overlayImages.FirstOrDefault(o => o.Name == name);
                    if (ov != null && (calibrationMode || (ov.ShowWhen?.Invoke() ?? false)))
                    {
                        using var bg = new SolidBrush(Color.FromArgb(23, 23, 23));
                        e.Graphics.FillRectangle(bg, ov.Bounds);
                        using var font = new Font("Arial Narrow", 22, FontStyle.Bold, GraphicsUnit.Pixel);
                        using var fmt = new StringFormat { Alignment = StringAlignment.Center,
                                                           LineAlignment = StringAlignment.Center };
                        e.Graphics.DrawString(txt, font,
                            Brushes.White, ov.Bounds, fmt);
                    }
                }

                // Contorns SW_PBRAKE · maneta gira 30 graus quan està posat
                var pbOv = overlayImages.FirstOrDefault(o => o.Name == "SW_PBRAKE");
                // The classic parking-brake handle uses the same 15% enlargement and 30° clockwise
                // turn about its centre as in the other branch.
                if (pbOv?.Img != null)
                {
                    float sw = pbOv.ZoomWidth;
                    float sh = sw / pbOv.AspectRatio;
                    float pbrakeW = pbrakeActive ? sw * 1.15f : sw;
                    float pbrakeH = pbrakeActive ? sh * 1.15f : sh;
                    float pbrakeAngle = pbrakeActive ? 30f : 0f;
                    float pbrakeCx = pbOv.BasePos.X + sw / 2f;
                    float pbrakeCy = pbOv.BasePos.Y + sh / 2f;
                    var state = e.Graphics.Save();
                    e.Graphics.TranslateTransform(pbrakeCx, pbrakeCy);
                    e.Graphics.RotateTransform(pbrakeAngle);
                    e.Graphics.DrawImage(pbOv.Img, -pbrakeW / 2f, -pbrakeH / 2f, pbrakeW, pbrakeH);
                    e.Graphics.Restore(state);
                }

                // Contorns SW_IGNITION · maneta gira segons posició (1..4)
                var igOv = overlayImages.FirstOrDefault(o => o.Name == "SW_IGNITION");
                // Ignition switches turn about the centre of their ZoomWidth ×
                // ZoomWidth/AspectRatio box.
                if (igOv?.Img != null)
                {
                    float ignAngle = (ign1Pos - 2) * 30f; // pos 1=-30°, 2=0°, 3=30°, 4=60°
                    float sw = igOv.ZoomWidth;
                    float sh = sw / igOv.AspectRatio;
                    float cx = igOv.BasePos.X + sw / 2f;
                    float cy = igOv.BasePos.Y + sh / 2f;
                    var state = e.Graphics.Save();
                    e.Graphics.TranslateTransform(cx, cy);
                    e.Graphics.RotateTransform(ignAngle);
                    e.Graphics.DrawImage(igOv.Img, -sw / 2f, -sh / 2f, sw, sh);
                    e.Graphics.Restore(state);
                }
                var ig2Ov = overlayImages.FirstOrDefault(o => o.Name == "SW_IGNITION2");
                if (ig2Ov?.Img != null)
                {
                    // The second ignition switch uses ign2Pos with the same mapping as the first.
                    float ignAngle = (ign2Pos - 2) * 30f;
                    float sw = ig2Ov.ZoomWidth;
                    float sh = sw / ig2Ov.AspectRatio;
                    float cx = ig2Ov.BasePos.X + sw / 2f;
                    float cy = ig2Ov.BasePos.Y + sh / 2f;
                    var state = e.Graphics.Save();
                    e.Graphics.TranslateTransform(cx, cy);
                    e.Graphics.RotateTransform(ignAngle);
                    e.Graphics.DrawImage(ig2Ov.Img, -sw / 2f, -sh / 2f, sw, sh);
                    e.Graphics.Restore(state);
                }

                // Covers del Caravan (27,27,27)
                foreach (var name in new[] { "SW_CARAVAN_COVER_1", "SW_CARAVAN_COVER_2" })
                {
                    // These two covers come after both ignition switches, so they paint over them
                    // where the rectangles overlap.
                    var ov = overlayImages.FirstOrDefault(o => o.Name == name);
                    if (ov != null && (calibrationMode || (ov.ShowWhen?.Invoke() ?? false)))
                    {
                        using var bg = new SolidBrush(Color.FromArgb(27, 27, 27));
                        e.Graphics.FillRectangle(bg, ov.Bounds);
                    }
                }

                // Contorns FUEL1
                var fuelOv1 = overlayImages.FirstOrDefault(o => o.Name == "SW_FUEL1");
                // The fuel selector handle is skipped entirely when any of the six aircraft checks
                // returns true.
                if (fuelOv1?.Img != null && !IsDA40() && !IsC400() && !IsC172() && !IsBonanzaG36() && !IsCirrusSR22() && !IsC408())
                {
                    // The rotation is (fuel1Pos − 1) × 30 + 30 degrees, so positions 1, 2 and 3
                    // give 30°, 60° and 90° clockwise.
                    float fuelAngle = (fuel1Pos - 1) * 30f + 30;
                    float sw = fuelOv1.ZoomWidth;
                    float sh = sw / fuelOv1.AspectRatio;
                    float cx = fuelOv1.BasePos.X + sw / 2f;
                    float cy = fuelOv1.BasePos.Y + sh / 2f;
                    var state = e.Graphics.Save();
                    e.Graphics.TranslateTransform(cx, cy);
                    e.Graphics.RotateTransform(fuelAngle);
                    e.Graphics.DrawImage(fuelOv1.Img, -sw / 2f, -sh / 2f, sw, sh);
                    e.Graphics.Restore(state);
                }

                // Contorns FUEL2 · Caravan: només 2 posicions (30°/60°)
                var fuelOv2 = overlayImages.FirstOrDefault(o => o.Name == "SW_FUEL2");
                if (fuelOv2?.Img != null && !IsDA40() && !IsC400() && !IsC172() && !IsBonanzaG36() && !IsCirrusSR22() && !IsC408())
                {
                    // When IsCaravan returns true, the second selector has only two angles:
                    // position 1 gives 30° and any other value gives 60°. Otherwise it uses the
                    // same 30°-per-step mapping as the first.
                    float fuelAngle = IsCaravan() ? (fuel2Pos == 1 ? 30f : 60f) : ((fuel2Pos - 1) * 30f + 30);
                    float sw = fuelOv2.ZoomWidth;
                    float sh = sw / fuelOv2.AspectRatio;
                    float cx = fuelOv2.BasePos.X + sw / 2f;
                    float cy = fuelOv2.BasePos.Y + sh / 2f;
                    var state = e.Graphics.Save();
                    e.Graphics.TranslateTransform(cx, cy);
                    e.Graphics.RotateTransform(fuelAngle);
                    e.Graphics.DrawImage(fuelOv2.Img, -sw / 2f, -sh / 2f, sw, sh);
                    e.Graphics.Restore(state);
                }

                // Zones interactives (ShowAllAreas)
                if (mainSurface.ShowAllAreas)
                {
                    // Classic-branch clickable areas are always drawn as rectangles, with the same
                    // four eligibility checks as in the other branch.
                    using var fillBrush = new SolidBrush(Color.FromArgb(60, Color.Orange));
                    using var pen = new Pen(Color.Orange, 2);
                    foreach (var b in overlayImages)
                    {
                        if (b.OnClick != null && (b.OnClickEnabled?.Invoke() ?? true) && !b.Name.Contains("RECOGN") && !IsHiddenByActiveCover(b.Bounds))
                        {
                            e.Graphics.FillRectangle(fillBrush, b.Bounds);
                            e.Graphics.DrawRectangle(pen, b.Bounds);
                        }
                    }
                    // The trim zone has no overlay entry, so it is highlighted on its own.
                    e.Graphics.FillRectangle(fillBrush, trimZone);
                    e.Graphics.DrawRectangle(pen, trimZone);
                    // The rudder-trim zone is not highlighted when any of these three aircraft
                    // checks returns true.
                    if (!IsDA40() && !IsC172() && !IsBonanzaG36())
                    {
                        e.Graphics.FillRectangle(fillBrush, rudderTrimZone);
                        e.Graphics.DrawRectangle(pen, rudderTrimZone);
                    }
                }

                // Covers en relleu
                DrawReliefCover(e.Graphics, "SW_DA62_COVER_RELIEF");
                // Relief covers are drawn by name after the switches and the area highlights, so
                // they cover both. DrawReliefCover receives only the overlay name.
                DrawReliefCover(e.Graphics, "SW_DA40_COVER_RELIEF");
                DrawReliefCover(e.Graphics, "SW_DA40_COVER_RELIEF_3");
                DrawReliefCover(e.Graphics, "SW_DA40_COVER_RELIEF_4");
                DrawReliefCover(e.Graphics, "SW_CIRRUS_COVER_RELIEF");
                DrawReliefCover(e.Graphics, "SW_CIRRUS_COVER_RELIEF_2");
                DrawReliefCover(e.Graphics, "SW_CARAVAN_COVER_IGNITION_R");
                DrawReliefCover(e.Graphics, "SW_BONANZA_FUELSEL_R_COVER");
                DrawReliefCover(e.Graphics, "SW_C172_ALTGEN2_COVER");

                // Marc calibratge · botons, triangles d'àudio i overlays
                if (calibrationMode)
                {
                    // Classic calibration layer: buttons, audio triangles, resize handles, overlay
                    // outlines and the export button, all on top of the panel.
                    using var btnFill = new SolidBrush(Color.FromArgb(120, 0, 120, 255));
                    using var triFill = new SolidBrush(Color.FromArgb(150, 255, 220, 0));
                    using var pen = new Pen(Color.White, 1);
                    using var font = new Font("Arial", 9, FontStyle.Bold);
                    using var smallFont = new Font("Arial", 7, FontStyle.Bold);
                    using var textBrush = new SolidBrush(Color.White);
                    using var fmt = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                    // Each button's click rectangle is filled in translucent blue, outlined and
                    // labelled with its name in the centre.
                    foreach (var b in mainSurface.Buttons)
                    {
                        e.Graphics.FillRectangle(btnFill, b.ClickRect);
                        e.Graphics.DrawRectangle(pen, b.ClickRect);
                        e.Graphics.DrawString(b.Name, font, textBrush, b.ClickRect, fmt);
                        // Creu fina al punt base
                        e.Graphics.DrawLine(Pens.White, b.BasePos.X - 6, b.BasePos.Y, b.BasePos.X + 6, b.BasePos.Y);
                        // Together with the horizontal line before it, this draws a 12 px cross on
                        // BasePos, the reference point that is separate from the click rectangle.
                        e.Graphics.DrawLine(Pens.White, b.BasePos.X, b.BasePos.Y - 6, b.BasePos.X, b.BasePos.Y + 6);

                        // The selected button is found by reference equality with calibSelectedBtn
                        // and gets a 2 px yellow outline over its 1 px white one.
                        if (b == calibSelectedBtn)
                            using (var penBtnSel = new Pen(Color.Yellow, 2))
                                e.Graphics.DrawRectangle(penBtnSel, b.ClickRect);
                    }

                    foreach (var tri in audioTriangles)
                    {
                        // Each audio triangle is shown as a 30×20 box centred on its BasePos,
                        // whatever the triangle's own drawn size.
                        var rect = new Rectangle(tri.BasePos.X - 15, tri.BasePos.Y - 10, 30, 20);
                        e.Graphics.FillRectangle(triFill, rect);
                        e.Graphics.DrawRectangle(pen, rect);
                        e.Graphics.DrawString(tri.Name, smallFont, textBrush, rect, fmt);
                        if (tri == calibSelectedTri)
                            using (var penTriSel = new Pen(Color.Yellow, 2))
                                e.Graphics.DrawRectangle(penTriSel, rect);
                    }

                    using var penBtn = new Pen(Color.Cyan, 2);
                    using var penSel = new Pen(Color.Yellow, 2);
                    using var selBrush = new SolidBrush(Color.FromArgb(200, 255, 165, 0));
                    // Only buttons that set Resizable get a handle. Overlays below always get one
                    // in this branch, regardless of any NoResize flag.
                    foreach (var b in mainSurface.Buttons.Where(rb => rb.Resizable))
                    {
                        e.Graphics.FillRectangle(selBrush, b.ResizeHandle);
                    }

                    foreach (var b in overlayImages)
                    {
                        // As in the other branch, the selected overlay is compared by reference
                        // and outlined in yellow, the rest in cyan.
                        Pen p = ReferenceEquals(b, calibSelectedOverlay) ? penSel : penBtn;
                        e.Graphics.DrawRectangle(p, b.Bounds);
                        e.Graphics.FillRectangle(selBrush, b.ResizeHandle);
                        e.Graphics.DrawString(b.Name, smallFont, Brushes.Cyan, new PointF(b.BasePos.X, b.BasePos.Y - 15));
                        // The current ZoomWidth, truncated to an integer, is printed just left of
                        // each overlay's resize handle to help size overlays during calibration.
                        e.Graphics.DrawString($"W:{(int)b.ZoomWidth}", smallFont, Brushes.White,
                            new PointF(b.ResizeHandle.X - 30, b.ResizeHandle.Y + 2));
                    }

                    using var exportBrush = new SolidBrush(Color.DarkGreen);
                    // calibExportBtnRect is only painted here. The green box and its text mark
                    // where the export click area is.
                    e.Graphics.FillRectangle(exportBrush, calibExportBtnRect);
                    e.Graphics.DrawString("EXPORTA\ncoordenades", font, textBrush, calibExportBtnRect, fmt);
                    // The red banner is drawn at a fixed canvas point near the top-left while
                    // calibration is on.
                    e.Graphics.DrawString("CALIBRATGE ACTIU — F12 per sortir", font, Brushes.Red, new Point(200, 15));
                }

                // As in the other branch, the area icon is painted last so nothing covers it.
                DrawShowAreasIcon(e.Graphics);
            }
            catch (OverflowException)
            {
                // S'ignora per evitar que el programa es tanqui durant el pintat.
            }
        }

    }
}
