/*
 * Prepares one drive type's row of the options dialog: a translated caption, the offered
 * algorithms mapped to display labels, and the current choice. The constructor builds the caption
 * first, then the label map from the given list, then records the selection. A failure in either
 * of the first two steps leaves an empty caption or a partial map instead of throwing.
 */
using System;
using System.Collections.Generic;
using FileShredderWrap;

using FileShredder.UI;
using FileShredder.Translations;

namespace FileShredder.Models.Dialogs.OptionsDlg.Controls
{
    class DriveShreddingAlgorithmModel
    {
        public DriveShreddingAlgorithmModel(KeyValuePair<CDriveType, List<CAlgorithmType>> driveAlgorithms, CAlgorithmType selectedAlgorithm)
        {
            try
            {
                // The enum member name of the drive type fills the {0} slot, not a translated
                // drive name.
                SecureDeletionAlgorithmTxt  = String.Format(TranslationsManager.GetTranslation("Secure deletion algorithm for {0}"), driveAlgorithms.Key.ToString());
            }
            catch
            {
                // If translating or formatting throws, the caption is left empty.
                SecureDeletionAlgorithmTxt = "";
            }
            Algorithms                  = new Dictionary<CAlgorithmType, string>();
            DriveType                   = driveAlgorithms.Key;
            collectAlgorithms(driveAlgorithms.Value);
            // Stored as given; it need not be one of the keys in Algorithms.
            SelectedAlgorithm           = selectedAlgorithm;
        }

        private void collectAlgorithms(IReadOnlyCollection<CAlgorithmType> algorithms)
        {
            try
            {
                foreach (CAlgorithmType alg in algorithms)
                {
                    string label = "";
                    // Repeated entries in the list are skipped and keep their first label.
                    if (!Algorithms.ContainsKey(alg))
                    {
                        switch (alg)
                        {
                            case CAlgorithmType.CNo:
                                // Only some labels go through TranslationsManager; the others are
                                // fixed English text.
                                label = "Not Secure Removal";
                                break;
                            case CAlgorithmType.CZero1Iteration:
                                label = TranslationsManager.GetTranslation("Simple Overwrite (1 pass)");
                                break;
                            case CAlgorithmType.CZero5Iterations:
                                label = TranslationsManager.GetTranslation("Advance Overwrite (3 passes)");
                                break;
                            case CAlgorithmType.CZero7Iterations:
                                label = TranslationsManager.GetTranslation("Complex Overwrite (7 passes)");
                                break;
                            case CAlgorithmType.CZero33Iterations:
                                label = TranslationsManager.GetTranslation("Very Complex Overwrite (35 passes)");
                                break;
                            case CAlgorithmType.CUserPattern:
                                label = "UserPattern";
                                break;
                            case CAlgorithmType.CZeroOnce:
                                label = "Ones";
                                break;
                            case CAlgorithmType.CZero:
                            // CZero and CZeroTwice share the label Zeros, so two entries can show
                            // the same text.
                            case CAlgorithmType.CZeroTwice:
                                label = "Zeros";
                                break;
                            case CAlgorithmType.CFastShredderTrim:
                                label = "Trim";
                                break;
                            case CAlgorithmType.CTest:
                                label = "Test";
                                break;
                            // Types without a label are left out of the map; continue here moves
                            // on to the next list entry.
                            default:
                                continue;
                        }
                        Algorithms.Add(alg, label);
                    }
                }
            }
            catch {}
        }

        public Dictionary<CAlgorithmType, string>   Algorithms                  { get; set; }
        public CAlgorithmType                       SelectedAlgorithm           { get; set; }
        public CDriveType                           DriveType                   { get; }
        public string                               SecureDeletionAlgorithmTxt  { get; set; }
    }
}
