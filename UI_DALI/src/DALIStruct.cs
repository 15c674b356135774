/*
 * Holds a DALI lamp configuration as a struct of strings. A small dialog with a name box and a
 * comment box writes it as one CSV row under Document.logPath. The OK button saves first and only
 * then sets DialogResult, so the row is written before the dialog closes.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>One DALI lamp configuration, a row of DALI_Configurations.csv (frmDALI's columns 0-15).</summary>
    public struct DALIStruct
    {
        /// <summary>
        /// All values are kept as text and written to the CSV unchanged. daliConfigName is not
        /// written, because Save takes the name column from txtName.
        /// </summary>
        public string daliConfigName, addressOptionStr, addressOption, group, address, maxLevel, minLevel, powerOnLevel,
            failureLevel, fadeTime, fadeRate, lampOptionStr, lampOption, lampLevel, scene, sceneLevel;
    }

    /// <summary>Names a DALI lamp configuration and saves it as a row of DALI_Configurations.csv (read by frmDALI's list).</summary>
    public class frmDes : Form
    {
        private DALIStruct cfg;
        private TextBox txtName = new TextBox(), txtComment = new TextBox();

        /// <summary>
        /// config is a struct, so cfg holds a copy, and later changes to the caller's value do not
        /// reach the saved row.
        /// </summary>
        public frmDes(ClientPort client, DALIStruct config)
        {
            cfg = config;
            Text = "Save DALI Configuration";
            txtName.SetBounds(10, 10, 260, 20);
            txtComment.SetBounds(10, 40, 260, 20);
            Button ok = new Button();
            ok.Text = "OK";
            ok.SetBounds(195, 70, 75, 25);
            ok.Click += (s, e) => { Save(); DialogResult = DialogResult.OK; };
            Controls.AddRange(new Control[] { txtName, txtComment, ok });
            ClientSize = new System.Drawing.Size(280, 105);
        }

        private void Save()
        {
            string file = Path.Combine(Document.logPath, "DALI_Configurations.csv");
            Log log = new Log(Document.logPath, "DALI_Configurations.csv");
            // The header line is written only when the file does not exist yet.
            if (!File.Exists(file))
                log.OpenOverwrite("Name,Address Type,Address Code,Group,Address,Max Level,Min Level,Power On Level,Failure Level,Fade Time,Fade Rate,Lamp Operation,Operation Code,Lamp Level,Scene,Scene Level,Comment");
            // The row has seventeen fields in header order: the typed name, the fifteen cfg values
            // from addressOptionStr to sceneLevel, and the typed comment.
            log.Overwrite(new List<string> { string.Join(",", txtName.Text, cfg.addressOptionStr, cfg.addressOption, cfg.group, cfg.address, cfg.maxLevel, cfg.minLevel, cfg.powerOnLevel,
                cfg.failureLevel, cfg.fadeTime, cfg.fadeRate, cfg.lampOptionStr, cfg.lampOption, cfg.lampLevel, cfg.scene, cfg.sceneLevel, txtComment.Text) });
        }
    }
}
