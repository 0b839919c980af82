using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

using FileShredderWrap;
using FileShredder.UI.Command;
using FileShredder.Models.Dialogs.OptionsDlg;
using FileShredder.Translations;
using FileShredder.Models.Dialogs.OptionsDlg.Controls;
using FileShredder.Core;

namespace FileShredder.UI.ViewModels.Dialogs.OptionsDlg
{
    /// <summary>
    /// Edits the shredding algorithm for each drive type. Choices reach the model and saved
    /// settings only on Save; Cancel drops them and closes.
    /// </summary>
    internal class OptionsDialogViewModel : ViewModelBase
    {
        public OptionsDialogViewModel(OptionsModel model)
        {
            // Rejected here because initFromSettings reads the model immediately.
            if (model == null)
            {
                throw new ArgumentNullException();
            }

            Model = model;
            CancelCommand = new Command.Command(onCancelClicked);
            SaveCommand = new Command.Command(onSaveClicked);
            DrivesAlgorithms = new ObservableCollection<ShreddingAlgorithmViewModel>();
            initFromSettings();
        }

        public event EventHandler RequestClose;

        public ICommand CancelCommand { get; private set; }
        public ICommand SaveCommand { get; private set; }
        public OptionsModel Model { get; private set; }
        public ObservableCollection<ShreddingAlgorithmViewModel> DrivesAlgorithms { get; private set; }
        /// <summary>
        /// Rebuilt on every read, with one entry per row. Add throws if two rows share a drive
        /// type. Values are each row's choice; once the dialog is closed by Save or Cancel that is
        /// the committed one.
        /// </summary>
        public Dictionary<CDriveType, CAlgorithmType> SelectedAlgorithms
        {
            get
            {
                var selectedAlgorithmsDic = new Dictionary<CDriveType, CAlgorithmType>();

                foreach (var driveModelAlgo in DrivesAlgorithms)
                {
                    selectedAlgorithmsDic.Add(driveModelAlgo.DriveType, driveModelAlgo.SelectedAlgorithm);
                }

                return selectedAlgorithmsDic;
            }
        }

        private void onCancelClicked(object parameter)
        {
            foreach (var driveViewModel in DrivesAlgorithms)
            {
                driveViewModel.discardSelection();
            }

            // Needs a RequestClose subscriber, or Invoke throws. MainViewModel attaches one before
            // showing the dialog.
            RequestClose.Invoke(new object(), new EventArgs());
        }

        private void onSaveClicked(object parameter)
        {
            // Commits each row's choice to its model, so a later Cancel keeps it.
            foreach (var driveViewModel in DrivesAlgorithms)
            {
                driveViewModel.writeSelectionToModel();
            }

            Model.saveSettings(new Settings(SelectedAlgorithms));
            RequestClose.Invoke(new object(), new EventArgs());
        }

        /// <summary>
        /// Only a removable-drive row is built. The settings must contain a CRemovable key, or the
        /// indexer throws KeyNotFoundException.
        /// </summary>
        private void initFromSettings()
        {
            Settings settings = Model.getSettings();

            var removableDriveModel = new DriveShreddingAlgorithmModel(Model.Algorithms.FirstOrDefault(x => x.Key == CDriveType.CRemovable),
                                                                        settings.SelectedAlgorithms[CDriveType.CRemovable]);
            DrivesAlgorithms.Add(new ShreddingAlgorithmViewModel(removableDriveModel));
        }
    }
}
