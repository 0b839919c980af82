/*
 * One row of the options dialog: the algorithm chosen for a single drive type. The selection the
 * user is editing is kept in m_selectedAlgorithm, apart from the model's SelectedAlgorithm, so a
 * choice stays pending until writeSelectionToModel commits it or discardSelection reverts it. For
 * example, if the model holds A and the user picks B, the row shows B while the model keeps A.
 * Save then writes B to the model, while Cancel shows A again. The other properties read and write
 * the model directly.
 */
using System.Collections.Generic;

using FileShredderWrap;
using FileShredder.Models.Dialogs.OptionsDlg.Controls;

namespace FileShredder.UI.ViewModels.Dialogs.OptionsDlg
{
    class ShreddingAlgorithmViewModel : ViewModelBase
    {
        public ShreddingAlgorithmViewModel(DriveShreddingAlgorithmModel model)
        {
            m_model = model;
            m_selectedAlgorithm = model.SelectedAlgorithm;
        }

        public void writeSelectionToModel()
        {
            m_model.SelectedAlgorithm = m_selectedAlgorithm;
        }

        /// <summary>
        /// Drops the pending choice, so the row shows the model's algorithm again.
        /// </summary>
        public void discardSelection()
        {
            SelectedAlgorithm = m_model.SelectedAlgorithm;
        }

        public string SecureDeletionAlgorithm
        {
            get
            {
                return m_model.SecureDeletionAlgorithmTxt;
            }
            // Writes through at once, unlike SelectedAlgorithm: the model's text is copied into a
            // local, the local is passed by ref to SetProperty, and whatever the local holds
            // afterward is stored back in the model.
            set
            {
                string lszVal = m_model.SecureDeletionAlgorithmTxt;
                SetProperty(ref lszVal, value, nameof(SecureDeletionAlgorithm));
                m_model.SecureDeletionAlgorithmTxt = lszVal;
            }
        }
        public CAlgorithmType SelectedAlgorithm
        {
            get
            {
                return m_selectedAlgorithm;
            }
            set
            {
                SetProperty(ref m_selectedAlgorithm, value, nameof(SelectedAlgorithm));
            }
        }
        public Dictionary<CAlgorithmType, string> Algorithms
        {
            get
            {
                return m_model.Algorithms;
            }
            // Same write-through pattern as SecureDeletionAlgorithm, using the model's algorithm
            // dictionary.
            set
            {
                Dictionary<CAlgorithmType, string> loAlgoDict = m_model.Algorithms;
                SetProperty(ref loAlgoDict, value, nameof(Algorithms));
                m_model.Algorithms = loAlgoDict;
            }
        }
        /// <summary>
        /// Used as the key when the options dialog builds its map from drive type to algorithm.
        /// </summary>
        public CDriveType DriveType
        {
            get
            {
                return m_model.DriveType;
            }
        }

        /// <summary>
        /// The pending choice; it starts as the model's value and differs from it only until the
        /// next commit or discard.
        /// </summary>
        private CAlgorithmType m_selectedAlgorithm;
        private DriveShreddingAlgorithmModel m_model;
    }
}
