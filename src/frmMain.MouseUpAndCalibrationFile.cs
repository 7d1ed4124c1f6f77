using Microsoft.FlightSimulator.SimConnect;
using Microsoft.Win32;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Security.Policy;
using System.Text.Json;
using System.Windows.Forms;



namespace SimConnect3
{
	public partial class frmMain : Form
	{
		private void PbMain_MouseUp(object? sender, MouseEventArgs e)
		{
			// Deixar anar el botó de toggle dels botons m
			if (_showAreasBtnDragging)
			{
				_showAreasBtnDragging = false;
				// This branch runs before the calibrationMode check, so releasing the show-areas
				// button saves positions even outside calibration mode. Save errors are swallowed
				// so a mouse release never throws.
				try { ExportCalibrationPositions(silent: true); } catch { }
				return;
			}

			// Deixar anar el handle del quadrant del throttle
			if (_thrHandleDragging)
			{
				// Releasing the throttle handle is also checked before calibrationMode, but
				// nothing is saved here.
				_thrHandleDragging = false;
				return;
			}

			else if (calibrationMode)
			{
				// --- FLI: deixar anar l'indicador dels flaps 2D ---
				if (calibDragFlapsInd)
				{
					calibDragFlapsInd = false;
					try { ExportCalibrationPositions(silent: true); } catch { }
					return;
				}
				// --- G3K_FLI: deixar anar l'indicador dels flaps amb sensors (G3000/G1000) ---
				else if (_calibDragG3kFlapsInd)
				{
					_calibDragG3kFlapsInd = false;
					try { ExportCalibrationPositions(silent: true); } catch { }
					return;
				}
				// --- TRIND: deixar anar l'indicador de trim ---
				else if (calibDragTrimInd)
				{
					calibDragTrimInd = false;
					try { ExportCalibrationPositions(silent: true); } catch { }
					return;
				}
				// --- TRIZ: deixar anar l'àrea clicable del trim ---
				else if (calibDragTrimZone)
				{
					calibDragTrimZone = false;
					try { ExportCalibrationPositions(silent: true); } catch { }
					return;
				}
				// --- G3K_TRIND: deixar anar l'indicador de trim del G3000/G1000 ---
				else if (_calibDragG3kTrimInd)
				{
					_calibDragG3kTrimInd = false;
					try { ExportCalibrationPositions(silent: true); } catch { }
					return;
				}
				// --- G3K_TRIMZ: deixar anar el resize del 1r handle de zona de trim ---
				else if (_calibResizeG3kTrimZone)
				{
					// Resize is tested before drag, so if both G3K trim-zone flags are set, only
					// the resize flag is cleared on this release.
					_calibResizeG3kTrimZone = false;
					try { ExportCalibrationPositions(silent: true); } catch { }
					return;
				}
				// --- G3K_TRIMZ: deixar anar el drag de la zona de trim ---
				else if (_calibDragG3kTrimZone)
				{
					_calibDragG3kTrimZone = false;
					try { ExportCalibrationPositions(silent: true); } catch { }
					return;
				}
				// --- G3K_TRRIND: deixar anar l'indicador de rudder trim ---
				else if (_calibDragG3kRudderTrimInd)
				{
					_calibDragG3kRudderTrimInd = false;
					try { ExportCalibrationPositions(silent: true); } catch { }
					return;
				}
				// --- G3K_TRRIZ: deixar anar el resize del 1r handle ---
				else if (_calibResizeG3kRudderTrimZone)
				{
					// Resize is tested before drag, so if both rudder-trim-zone flags are set,
					// only the resize flag is cleared on this release.
					_calibResizeG3kRudderTrimZone = false;
					try { ExportCalibrationPositions(silent: true); } catch { }
					return;
				}
				// --- G3K_TRRIZ: deixar anar el drag de la zona de rudder trim ---
				else if (_calibDragG3kRudderTrimZone)
				{
					_calibDragG3kRudderTrimZone = false;
					try { ExportCalibrationPositions(silent: true); } catch { }
					return;
				}
				// --- RRI: deixar anar l'indicador de rudder trim ---
				else if (calibDragRudderTrimInd)
				{
					calibDragRudderTrimInd = false;
					try { ExportCalibrationPositions(silent: true); } catch { }
					return;
				}
				// --- RRZ: deixar anar l'àrea clicable del rudder trim ---
				else if (calibDragRudderTrimZone)
				{
					calibDragRudderTrimZone = false;
					try { ExportCalibrationPositions(silent: true); } catch { }
					return;
				}
				// --- G3K_APZ: deixar anar el slider de pressió cabina ---
				else if (calibDragG3kApSlider)
				{
					calibDragG3kApSlider = false;
					try { ExportCalibrationPositions(silent: true); } catch { }
					return;
				}
				// --- G3K_APZIN: deixar anar el slider d'altitud ---
				else if (calibDragG3kApSliderInput)
				{
					calibDragG3kApSliderInput = false;
					try { ExportCalibrationPositions(silent: true); } catch { }
					return;
				}
				// --- LVLIND: deixar anar el drag/resize de l'indicador de level ---
				else if (_calibDragApLvlInd)
				{
					_calibDragApLvlInd = false;
					try { ExportCalibrationPositions(silent: true); } catch { }
					return;
				}
				else if (_calibResizeApLvlInd)
				{
					_calibResizeApLvlInd = false;
					try { ExportCalibrationPositions(silent: true); } catch { }
					return;
				}
				// --- Botons: deixar anar resize o drag ---
				else if (calibResizeBtn != null)
				{
					// Only the resize reference is cleared here. A plain button drag ends in the
					// final else branch.
					calibResizeBtn = null;
					try { ExportCalibrationPositions(silent: true); } catch { }
					return;
				}
				// --- Overlays: deixar anar resize o drag ---
				else if (calibResizeOverlay != null || calibDragOverlay != null)
				{
					calibResizeOverlay = null;
					calibDragOverlay = null;
					try { ExportCalibrationPositions(silent: true); } catch { }
					return;
				}
				else
				{
					// Any other release in calibration mode lands here, including a simple click
					// that moved nothing, and it still rewrites the file.
					calibDragBtn = null;
					calibDragTri = null;
					try { ExportCalibrationPositions(silent: true); } catch { }
					return;
				}
			}

			// Atura l'interacció amb la palanca de Trim després del 1r comportament estàndard de la palanca de trim
			trimDragging = false;
			// Resetting the last direction makes the next press start a fresh trim movement
			// instead of continuing the previous one.
			trimLastDir = 0;

			// Atura l'interacció amb la palanca de G3K_TRIND
			_g3kTrimDragging = false;
			_g3kTrimLastDir = 0;

			// Atura l'interacció amb la palanca de G3K_TRRIND
			_g3kRudderTrimDragging = false;
			_g3kRudderTrimLastDir = 0;

			// Atura l'interacció amb la palanca de Rudder Trim després del 1r comportament estàndard de la palanca de ruder trim
			rudderTrimDragging = false;
			rudderTrimLastDir = 0;

			// Aturar l'interacció amb l'slider de sufació de Ajust Pressió Cabina del G3K
			g3kApSliderDragging = false;
			// Discard the leftover slider movement so the next drag does not apply it.
			g3kApSliderAccumDelta = 0;

			// Aturar si cal el refresc de lectura dels Trims Actius 
			StopElevatorTrimActiveReadIfNotNeeded();
			StopRudderTrimActiveReadIfNotNeeded();

			// Actualitzar la part del display del trim
			pbMain.Invalidate();
		}

		// ===========================================
		// TECLAT PER A CALIBRACIÓ
		// ===========================================
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Outside calibration mode, keys get normal form handling.
			if (!calibrationMode) return base.ProcessCmdKey(ref msg, keyData);
			int dx = 0, dy = 0;
			switch (keyData)
			{
				case Keys.Left: dx = -1; break;
				case Keys.Right: dx = 1; break;
				case Keys.Up: dy = -1; break;
				case Keys.Down: dy = 1; break;
				// Escape clears every selection and hides the zoom box. The key is consumed.
				case Keys.Escape:
					calibSelectedBtn = null;
					calibSelectedTri = null;
					calibSelectedOverlay = null;
					calibZoomBox.Visible = false;
					pbMain.Invalidate();
					return true;
				default:
					return base.ProcessCmdKey(ref msg, keyData);
			}
			// Only one item moves, in priority order: button, then triangle, then overlay. Each
			// press moves it one base pixel and saves immediately.
			if (calibSelectedBtn != null)
			{
				calibSelectedBtn.BasePos = new Point(calibSelectedBtn.BasePos.X + dx, calibSelectedBtn.BasePos.Y + dy);
				pbMain.Invalidate();
				try { ExportCalibrationPositions(silent: true); } catch { }
			}
			else if (calibSelectedTri != null)
			{
				calibSelectedTri.BasePos = new Point(calibSelectedTri.BasePos.X + dx, calibSelectedTri.BasePos.Y + dy);
				pbMain.Invalidate();
				try { ExportCalibrationPositions(silent: true); } catch { }
			}
			else if (calibSelectedOverlay != null)
			{
				calibSelectedOverlay.BasePos = new Point(calibSelectedOverlay.BasePos.X + dx, calibSelectedOverlay.BasePos.Y + dy);
				pbMain.Invalidate();
				try { ExportCalibrationPositions(silent: true); } catch { }
			}
			// Arrow keys are consumed even when nothing is selected, so in calibration mode they
			// never move focus between controls.
			return true;
		}

		private void frmMain_KeyDown(object sender, KeyEventArgs e)
		{
		}

		// ===========================================
		// CALIBRACIÓ - EXPORT / IMPORT (posicions)
		// ===========================================

		private static string GetCalibrationFilePath()
		{
			string userDir = Path.Combine(
				Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
				"panelAIR1000");
			// CreateDirectory does nothing if the folder already exists.
			Directory.CreateDirectory(userDir);
			string userPath = Path.Combine(userDir, "calibration_export.txt");

			// On first run, the copy bundled next to the executable seeds the per-user file. If
			// the copy fails, the path is still returned, and the loader then finds no file and
			// keeps the defaults.
			if (!File.Exists(userPath))
			{
				string bundledPath = Path.Combine(Application.StartupPath, "calibration_export.txt");
				if (File.Exists(bundledPath))
				{
					try { File.Copy(bundledPath, userPath); } catch { }
				}
			}
			return userPath;
		}

		private void ExportCalibrationPositions(bool silent = false)
		{
			var lines = new System.Text.StringBuilder();

			// Fields are separated by ':', so item names must not contain ':' or the loader will
			// read shifted fields.
			foreach (UiButton btn in mainSurface.Buttons)
			{
				if (btn.Resizable)
					lines.AppendLine($"BTN:{btn.Name}:{btn.BasePos.X}:{btn.BasePos.Y}:{btn.W}:{btn.H}");
				else
					lines.AppendLine($"BTN:{btn.Name}:{btn.BasePos.X}:{btn.BasePos.Y}");


			}
			foreach (AudioTriangle tri in audioTriangles)
				lines.AppendLine($"TRI:{tri.Name}:{tri.BasePos.X}:{tri.BasePos.Y}");
			foreach (OverlayImage ov in overlayImages)
				lines.AppendLine(ov.ZoomHeight > 0 ?
					$"IMG:{ov.Name}:{ov.BasePos.X}:{ov.BasePos.Y}:{(int)ov.ZoomWidth}:{(int)ov.ZoomHeight}" :
					$"IMG:{ov.Name}:{ov.BasePos.X}:{ov.BasePos.Y}:{(int)ov.ZoomWidth}");
			foreach (OverlayImage gov in g3000OverlayImages)
			{
				// El handle del throttle es deixa anar globalment (per a GA mode i sector), per això
				// sempre escrivim el valor global _thrHandleDefaultY independentment de quina imatge
				// estava activa en el moment de l'export:
				int exportY = (gov.Name == "G3K_THR_HANDLE" && _thrHandleDefaultY >= 0) ? _thrHandleDefaultY : gov.BasePos.Y;
				lines.AppendLine(gov.ZoomHeight > 0 ?
					$"G3K:{gov.Name}:{gov.BasePos.X}:{exportY}:{(int)gov.ZoomWidth}:{(int)gov.ZoomHeight}" :
					$"G3K:{gov.Name}:{gov.BasePos.X}:{exportY}:{(int)gov.ZoomWidth}");
			}
			// These single-entry sections are written on every export. Their second field is only
			// a label and is ignored on load.
			lines.AppendLine($"FLI:fli:{flapsIndX}:{flapsIndYOffset}");
			lines.AppendLine($"G3KFLI:g3kfli:{_g3kFlapsIndX}:{_g3kFlapsIndYOffset}");
			lines.AppendLine($"G3KTRIND:g3ktri:{_g3kTrimIndX}:{_g3kTrimIndYOffset}");
			lines.AppendLine($"G3KTRIMZ:g3ktrz:{_g3kTrimZoneBaseX}:{_g3kTrimZoneBaseY}:{_g3kTrimZone.Width}:{_g3kTrimZone.Height}");
			lines.AppendLine($"G3KRRI:g3krri:{_g3kRudderTrimIndXOffset}:{_g3kRudderTrimIndY}");
			lines.AppendLine($"G3KRRZ:g3krrz:{_g3kRudderTrimZoneBaseX}:{_g3kRudderTrimZoneBaseY}:{_g3kRudderTrimZone.Width}:{_g3kRudderTrimZone.Height}");
			lines.AppendLine($"TRIND:tri:{trimIndX}:{trimIndYOffset}");
			lines.AppendLine($"TRIMZ:tz:{trimZoneBaseX}:{trimZoneBaseY}");
			lines.AppendLine($"G3KAPZ:apz:{g3kApSliderBaseX}:{g3kApSliderBaseY}");
			lines.AppendLine($"G3KAPZIN:apzin:{g3kApSliderInputBaseX}:{g3kApSliderInputBaseY}");
			lines.AppendLine($"LVLIND:lvlind:{_apLvlIndBaseX}:{_apLvlIndBaseY}:{_apLvlIndW}:{_apLvlIndH}");
			lines.AppendLine($"RRI:rri:{rudderTrimIndXOffset}:{rudderTrimIndY}");
			lines.AppendLine($"RRZ:rrz:{rudderTrimZoneBaseX}:{rudderTrimZoneBaseY}");
			// Only these controls are checked for null. The other buttons written below must
			// already exist when an export runs.
			if (_configBtn != null)
				lines.AppendLine($"CONFBTN:conf:{_configBtn.Location.X}:{_configBtn.Location.Y}");
			lines.AppendLine($"CLOSEBTN:close:{closeButton.Location.X}:{closeButton.Location.Y}");
			lines.AppendLine($"SHOWBTN:show:{_showAreasBtnPos.X}:{_showAreasBtnPos.Y}");
			lines.AppendLine($"GEARBTN:gear:{_gearBtn.Location.X}:{_gearBtn.Location.Y}");
			lines.AppendLine($"OVGEARBTN:ovgear:{_overlayGearBtn.Location.X}:{_overlayGearBtn.Location.Y}");
		lines.AppendLine($"VOLGRP:vg:{_volGrpAnchor.X}:{_volGrpAnchor.Y}");
			lines.AppendLine($"FSBTN:fs:{_fullscreenBtn.Location.X}:{_fullscreenBtn.Location.Y}");
			lines.AppendLine($"ENDBTN:end:{_msfsEndBtn.Location.X}:{_msfsEndBtn.Location.Y}");
			lines.AppendLine($"FOCUSBTN:focus:{_focusBtn.Location.X}:{_focusBtn.Location.Y}");
			lines.AppendLine($"G3KBTN:g3k:{_g3000Btn.Location.X}:{_g3000Btn.Location.Y}");
			lines.AppendLine($"G1000BTN:g1000:{_g1000Btn.Location.X}:{_g1000Btn.Location.Y}");
			// The trailing :0:0 fields are ignored by the loader, which reads only X and Y for
			// THRQBTN.
			lines.AppendLine($"THRQBTN:tq:{_thrQuadrantBtn.Location.X}:{_thrQuadrantBtn.Location.Y}:0:0");
			if (_fsConnPanel != null)
				lines.AppendLine($"FSCONN:fsc:{_fsConnPanel.Location.X}:{_fsConnPanel.Location.Y}");
			if (_appVersionPanel != null)
				lines.AppendLine($"APPVER:apv:{_appVersionPanel.Location.X}:{_appVersionPanel.Location.Y}");

			string savePath = GetCalibrationFilePath();
			// The whole file is overwritten. I/O errors propagate, and the silent callers swallow
			// them.
			File.WriteAllText(savePath, lines.ToString());
			if (!silent)
				MessageBox.Show("Exportat a:\n" + savePath, "Calibratge", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void LoadCalibrationPositions()
		{
			string path = GetCalibrationFilePath();
			// With no file, every position keeps its built-in default.
			if (!File.Exists(path)) return;
			foreach (string raw in File.ReadAllLines(path))
			{
				var parts = raw.Split(':');
				// Every entry needs type, name, X and Y. Shorter lines, or lines with a
				// non-numeric X or Y, are skipped.
				if (parts.Length < 4) continue;
				string type = parts[0], name = parts[1];
				if (!int.TryParse(parts[2], out int px) || !int.TryParse(parts[3], out int py)) continue;
				if (type == "BTN")
				{
					UiButton? target = mainSurface.Buttons.FirstOrDefault(b => b.Name == name);
					if (target != null)
					{
						target.BasePos = new Point(px, py);
						// Recuperar W/H si el botó és resizable i el valor existeix al fitxer
						if (target.Resizable && parts.Length >= 6
							&& int.TryParse(parts[4], out int w) && int.TryParse(parts[5], out int h))
						{
							target.W = w;
							target.H = h;
						}
					}
				}
				else if (type == "TRI")
				{
					AudioTriangle? target = audioTriangles.FirstOrDefault(t => t.Name == name);
					if (target != null) target.BasePos = new Point(px, py);
				}
				else if (type == "IMG" && parts.Length >= 5)
				{
					// IMG and G3K lines need a zoom width. Without one the line is skipped, or for
					// fewer than 5 fields it matches no branch.
					if (!int.TryParse(parts[4], out int zw)) continue;
					OverlayImage? target = overlayImages.FirstOrDefault(o => o.Name == name);
					if (target != null)
					{
						target.BasePos = new Point(px, py);
						string typeKey = target.TypeKey;
						int zh = parts.Length >= 6 && int.TryParse(parts[5], out int pzh) ? pzh : 0;
						// The zoom size is shared by every overlay with the same TypeKey, so the
						// last line read for that type decides the size.
						foreach (OverlayImage ov in overlayImages.Where(o => o.TypeKey == typeKey))
						{
							ov.ZoomWidth = zw;
							if (zh > 0) ov.ZoomHeight = zh;
						}
					}
				}
				else if (type == "G3K" && parts.Length >= 5)
				{
					if (!int.TryParse(parts[4], out int zw)) continue;
					OverlayImage? target = g3000OverlayImages.FirstOrDefault(o => o.Name == name);
					if (target != null)
					{
						target.BasePos = new Point(px, py);
						// Loading the throttle handle also sets the global default Y and the
						// right-rail X, which export writes back.
						if (name == "G3K_THR_HANDLE") { _thrHandleDefaultY = py; _thrHandleRightRailX = px; }
						string typeKey = target.TypeKey;
						int zh = parts.Length >= 6 && int.TryParse(parts[5], out int pzh) ? pzh : 0;
						foreach (OverlayImage ov in g3000OverlayImages.Where(o => o.TypeKey == typeKey))
						{
							ov.ZoomWidth = zw;
							if (zh > 0) ov.ZoomHeight = zh;
						}
					}
				}
				else if (type == "FLI") { flapsIndX = px; flapsIndYOffset = py; }
				else if (type == "G3KFLI") { _g3kFlapsIndX = px; _g3kFlapsIndYOffset = py; }
				else if (type == "G3KTRIND") { _g3kTrimIndX = px; _g3kTrimIndYOffset = py; }
				else if (type == "G3KTRIMZ")
				{
					// Format: G3KTRIMZ:X:Y:W:H — W/H són opcionals (fitxers antics on només hi ha X/Y).
					_g3kTrimZoneBaseX = px;
					_g3kTrimZoneBaseY = py;
					// Worked example: an entry with only X and Y gives a 119×603 zone, since 603 *
					// 119 / 603 = 119. A stored width with no height keeps height 603.
					int zh = parts.Length >= 6 && int.TryParse(parts[5], out var parsedZh) ? parsedZh : 603;
					int zw = parts.Length >= 5 && int.TryParse(parts[4], out var parsedZw) ? parsedZw : (int)(zh * 119.0 / 603.0);
					_g3kTrimZone = new Rectangle(px, py, zw, zh);
				}
				else if (type == "G3KRRI") { _g3kRudderTrimIndXOffset = px; _g3kRudderTrimIndY = py; }
				else if (type == "G3KRRZ")
				{
					_g3kRudderTrimZoneBaseX = px;
					_g3kRudderTrimZoneBaseY = py;
					// Worked example: an entry with only X and Y gives 385×76. A stored width of
					// 200 with no height gives 200 * 76 / 385 = 39.48, truncated to 39.
					int zw = parts.Length >= 5 && int.TryParse(parts[4], out var parsedZw) ? parsedZw : 385;
					int zh = parts.Length >= 6 && int.TryParse(parts[5], out var parsedZh) ? parsedZh : (int)(zw * 76.0 / 385.0);
					_g3kRudderTrimZone = new Rectangle(px, py, zw, zh);
				}
				else if (type == "TRIND") { trimIndX = px; trimIndYOffset = py; }
				else if (type == "TRIMZ")
				{
					trimZoneBaseX = px; trimZoneBaseY = py;
					// The zone size is fixed at 100×507 and is never saved. The arrows sit 42 and
					// 465 from the top, symmetric within 507. The "up" arrow is the lower one
					// because trim up draws a downward arrow.
					trimZone = new Rectangle(trimZoneBaseX, trimZoneBaseY, 100, 507);
					trimArrowUpPos = new Point(trimZoneBaseX + 50, trimZoneBaseY + 465);
					trimArrowDownPos = new Point(trimZoneBaseX + 50, trimZoneBaseY + 42);
				}
				else if (type == "G3KAPZ")
				{
					g3kApSliderBaseX = px; g3kApSliderBaseY = py;
					g3kApSliderZone = new Rectangle(g3kApSliderBaseX, g3kApSliderBaseY, 30, 200);
				}
				else if (type == "G3KAPZIN")
				{
					g3kApSliderInputBaseX = px; g3kApSliderInputBaseY = py;
					g3kApSliderInputZone = new Rectangle(g3kApSliderInputBaseX, g3kApSliderInputBaseY, 70, 300);
				}
				else if (type == "LVLIND" && parts.Length >= 6
					&& int.TryParse(parts[4], out int apW) && int.TryParse(parts[5], out int apH))
				{
					_apLvlIndBaseX = px; _apLvlIndBaseY = py;
					_apLvlIndW = apW; _apLvlIndH = apH;
					_apLvlIndRect = new Rectangle(_apLvlIndBaseX, _apLvlIndBaseY, _apLvlIndW, _apLvlIndH);
				}
				else if (type == "RRI") { rudderTrimIndXOffset = px; rudderTrimIndY = py; }
				else if (type == "RRZ")
				{
					rudderTrimZoneBaseX = px; rudderTrimZoneBaseY = py;
					// This is the horizontal mirror of the trim zone: 507×100, with arrows 42 and
					// 465 from the left edge.
					rudderTrimZone = new Rectangle(rudderTrimZoneBaseX, rudderTrimZoneBaseY, 507, 100);
					rudderTrimArrowLeftPos = new Point(rudderTrimZoneBaseX + 42, rudderTrimZoneBaseY + 50);
					rudderTrimArrowRightPos = new Point(rudderTrimZoneBaseX + 465, rudderTrimZoneBaseY + 50);
				}
				else if (type == "CONFBTN") { if (_configBtn != null) _configBtn.Location = new Point(px, py); }
				else if (type == "CLOSEBTN") { closeButton.Location = new Point(px, py); }
				else if (type == "SHOWBTN") { _showAreasBtnPos = new Point(px, py); }
				else if (type == "GEARBTN") { _gearBtn.Location = new Point(px, py); }
				else if (type == "OVGEARBTN") { _overlayGearBtn.Location = new Point(px, py); }
			else if (type == "VOLGRP") { _volGrpAnchor = new Point(px, py); _volUpBtn.Location = new Point(px, py); _volDownBtn.Location = new Point(px, py + 70); }
				else if (type == "FSBTN") { _fullscreenBtn.Location = new Point(px, py); }
				else if (type == "ENDBTN") { _msfsEndBtn.Location = new Point(px, py); }
				else if (type == "FOCUSBTN") { _focusBtn.Location = new Point(px, py); }
				else if (type == "G3KBTN") { _g3000Btn.Location = new Point(px, py); }
				else if (type == "G1000BTN") { _g1000Btn.Location = new Point(px, py); }
				else if (type == "THRQBTN") { _thrQuadrantBtn.Location = new Point(px, py); }
				else if (type == "FSCONN" && _fsConnPanel != null) { _fsConnPanel.Location = new Point(px, py); }
				else if (type == "APPVER" && _appVersionPanel != null) { _appVersionPanel.Location = new Point(px, py); }
			}
		}



		// ===========================================
		// MÈTODE AUXILIAR PER CARREGAR IMATGES DE RECURSOS
		// ===========================================
		private Image LoadOverlayImage(string filename)
		{
			var assembly = System.Reflection.Assembly.GetExecutingAssembly();
			using (var stream = assembly.GetManifestResourceStream($"panelAIR1000.Resources.{filename}"))
			{
				// Returns null when the resource name is not embedded, so callers must check the
				// result. The image is copied, as an image read from a stream needs that stream
				// for as long as it lives.
				if (stream == null) return null;
				using (var img = Image.FromStream(stream)) return new Bitmap(img);
			}
		}

		// ===========================================
		// FUNCIÓ: Dibuixa una fletxa de trim 
		// dir > 0  →  fletxa cap avall   (Trim Up  / Nose Up)
		// dir < 0  →  fletxa cap amunt   (Trim Down / Nose Down)
		// ===========================================
		private void DrawTrimArrow(Graphics g, int x, int y, int dir)
		{
			// With u = 4, both half sizes are 32, so the triangle is 64×64 and centred on (x, y).
			int u = 4;
			int halfArrowWidth = 8 * u;   //	Ample del triangle
			int halfArrowHeight = 8 * u;   // Alç del triangle
			Point[] pts;

			// A dir of 0 falls into the else branch and draws an upward arrow.
			if (dir > 0) // TrimUp, fletxa avall
				pts = new Point[] {
				new Point(x, y + halfArrowHeight),
				new Point(x - halfArrowWidth, y - halfArrowHeight),
				new Point(x + halfArrowWidth, y - halfArrowHeight)
			};
			else         // TrimDown, fletxa amunt
				pts = new Point[] {
				new Point(x, y - halfArrowHeight),
				new Point(x - halfArrowWidth, y + halfArrowHeight),
				new Point(x + halfArrowWidth, y + halfArrowHeight)
			};

			g.FillPolygon(Brushes.Gray, pts);
		}

		// ===========================================
		// FUNCIÓ: Dibuixa una fletxa de trim rudder 
		// dir > 0  →  fletxa cap a la dreta  (Trim Right / Nose Right)
		// dir < 0  →  fletxa cap a l'esquerra (Trim Left / Nose Left)
		// ===========================================
		private void DrawRudderTrimArrow(Graphics g, int x, int y, int dir)
		{
			int u = 4;
			int halfArrowWidth = 8 * u;   //	Ample del triangle
			int halfArrowHeight = 8 * u;   // Alç del triangle
			Point[] pts;

			// A dir of 0 falls into the else branch and draws a left arrow.
			if (dir > 0) // Fletxa cap a la dreta
				pts = new Point[] {
			new Point(x + halfArrowHeight, y),
			new Point(x - halfArrowHeight, y - halfArrowWidth),
			new Point(x - halfArrowHeight, y + halfArrowWidth)
		};
			else         // Fletxa cap a l'esquerra
				pts = new Point[] {
			new Point(x - halfArrowHeight, y),
			new Point(x + halfArrowHeight, y - halfArrowWidth),
			new Point(x + halfArrowHeight, y + halfArrowWidth)
		};

			g.FillPolygon(Brushes.Gray, pts);
		}

		/// <summary>
		/// Només per C408: llegeix el valor de switch dels Bits del simConnect i actualitza la visualització de la selectora SE
		/// </summary>
		private void UpdateC408SeSelectorFromPumpSwitches()
		{
			if (!IsC408()) return;
			// int.MinValue marks a switch value that has not been received yet. Nothing changes
			// until both values are known.
			if (_c408Idx3 == int.MinValue || _c408Idx4 == int.MinValue) return;

			// (1, 1) and any other value map to null, so the displayed position is left unchanged.
			int? newPos = (_c408Idx3, _c408Idx4) switch
			{
				(0, 1) => 0, // Bomba 1 Fora, Bomba 2 Dins → Alternate 1
				(1, 0) => 2, // Bomba 1 Dins, Bomba 2 Fora → Alternate 2
				(0, 0) => 1, // Bomba 1 Fora, Bomba 2 Fora → Principal
				_ => null  // Posició física intermèdia o falsa, no es fa res
			};

			// Mentre l'usuari arrossega el selector, no fer cas al follow des del simulador
			if (newPos.HasValue
				&& newPos.Value != seSelectorPos
				&& DateTime.UtcNow >= _seSelectorIgnoreFollowUntil)
			{
				seSelectorPos = newPos.Value;
				pbMain.Invalidate();
			}
		}
	}
}
