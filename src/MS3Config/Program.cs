/*
 * Entry point that sets the log file name, creates the main form and then runs each recognised
 * command-line switch, matched case-insensitively and in argument order, against the panel
 * collection from MainForm.PEColl. Each switch expands the collection, changes panels, calls Flush
 * and collapses it again. Unrecognised arguments are skipped. If any switch ran, the user is asked
 * whether to open the form; with no switches it opens directly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using obbeVo.Common;
using obbeVo.Diagnostics;
using obbeVo.WinForms;

namespace MS3Config {
	static class Program {
		[MTAThread]
		static void Main(string[] arguments) {
			GL.FileName = "MS3C_Log.txt";
			// The form is built first, and the collection used by every switch below is then read
			// from the static MainForm.PEColl.
			MainForm mform = new MainForm();
			PanelEditorCollection panelEditorCollection = MainForm.PEColl;
			// Set by any recognised switch; it decides whether the form opens only after a prompt.
			bool allCommands = false;

			foreach (string argument in arguments) {
				switch (argument.ToLower()) {
					#region -RESTOREPANELS
					// Disables every panel in the collection before Flush writes the changes.
					case "-restorepanels":
						using (new GL.Block("Restoring panels")) {
							using (new GP.Block(panelEditorCollection.GPI, "Restoring all panels", 2, panelEditorCollection.GPI)) {
								panelEditorCollection.Expanded = true;
								GP.Inc();
								foreach (PanelEditor pe in panelEditorCollection) {
									pe.Enabled = false;
								}
								GP.Inc();
								panelEditorCollection.Flush();
								panelEditorCollection.Expanded = false;
								GP.Inc();

							}
						}
						allCommands = true;
						break;
					#endregion

					#region -DEFAULTPANELS
					case "-defaultpanels":
						using (new GL.Block("Restoring panels to default")) {
							using (new GP.Block(panelEditorCollection.GPI, "Restoring all panels to default", 2, panelEditorCollection.GPI)) {
								panelEditorCollection.Expanded = true;
								GP.Inc();
								// Only dialog and pop-up panels are reset: each takes its default
								// background as the original and is disabled.
								foreach (PanelEditor pe in panelEditorCollection.DialogAndPopUpPanels) {
									pe.Background.Original = pe.Background.Default;
									pe.Enabled = false;
								}
								GP.Inc();
								panelEditorCollection.Flush();
								panelEditorCollection.Expanded = false;

							}
						}
						allCommands = true;
						break;
					#endregion

					#region -REMOVEBACKGROUNDS
					case "-removebackgrounds":
						using (new GL.Block("Removing backgrounds")) {
							using (new GP.Block(panelEditorCollection.GPI, "Removing all custom backgrounds", 2, panelEditorCollection.GPI)) {
								panelEditorCollection.Expanded = true;
								GP.Inc();
								// Removes index 0 until the count reaches zero instead of
								// iterating, as each Remove changes BackgroundPanels.
								while (panelEditorCollection.BackgroundPanels.Count > 0) {
									panelEditorCollection.Remove(panelEditorCollection.BackgroundPanels[0]);
								}
								GP.Inc();
								panelEditorCollection.Flush();
								panelEditorCollection.Expanded = false;
							}
						}
						allCommands = true;
						break;
					#endregion

					#region -RESTORESTOCKSTATES
					case "-restorestockstates":
						using (new GL.Block("Restoring stock panel states")) {
							using (new GP.Block(panelEditorCollection.GPI, "Restoring stock panel states", 2, panelEditorCollection.GPI)) {
								// Copies the stock state file from the install path over the
								// cached state file, then the collection deserializes itself
								// before Flush.
								new FilePath(MainForm.MS3CInstallPath, "MS3CStockPanelStates.xml").Copy(new FilePath(MainForm.MS3CCachePath, "MS3CPanelStates.xml"), true);
								GP.Inc();
								panelEditorCollection.DeSerializeSelf();
								GP.Inc();
								panelEditorCollection.Flush();
								panelEditorCollection.Expanded = false;
							}
						}
						allCommands = true;
						break;
					#endregion
				}
			}

			using (new GL.Block()) {
				if (allCommands) {
					// Yes is the default button; answering No ends the program without opening the
					// form.
					if (MessageBox.Show("Complete.\n\nLaunch MS3 Config now?", "Utility task", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes) {
						Application.Run(mform);
					}
				} else {
					Application.Run(mform);
				}
			}
		}
	}
}
