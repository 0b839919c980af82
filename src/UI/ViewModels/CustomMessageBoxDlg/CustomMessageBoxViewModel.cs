/*
 * View model for the custom message box: a header, a message, and one visibility per button, all
 * worked out from the MessageBoxButton given to the constructor. The button choice is fixed when
 * the box is built, so the visibility properties compute their result on each read and raise no
 * change notification. Header and MessageText have private setters, so they are set only in the
 * constructor, through ViewModelBase.SetProperty. A box made without a button argument shows only
 * Ok.
 */
using System.Windows;

namespace FileShredder.UI.ViewModels.CustomMessageBoxDlg
{
    public class CustomMessageBoxViewModel : ViewModelBase
    {
        public CustomMessageBoxViewModel(string header, string messageTxt, MessageBoxButton button = MessageBoxButton.OK)
        {
            Header = header;
            MessageText = messageTxt;
            m_button = button;
        }

        /// <summary>
        /// Yes and No share one rule: OK and OKCancel collapse them, while YesNo and YesNoCancel
        /// show both.
        /// </summary>
        public Visibility YesButtonVisibility
        {
            get
            {
                // Yes and No are visible only in this case
                if (m_button != MessageBoxButton.YesNo && m_button != MessageBoxButton.YesNoCancel)
                {
                    // Collapsed rather than Hidden, so a missing button leaves no gap in the
                    // button row.
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }
        public Visibility NoButtonVisibility
        {
            get
            {
                // Yes and No are visible only in this case
                if (m_button != MessageBoxButton.YesNo && m_button != MessageBoxButton.YesNoCancel)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }
        /// <summary>
        /// Ok is shown only for OK and OKCancel, so a YesNoCancel box shows Yes, No and Cancel but
        /// no Ok.
        /// </summary>
        public Visibility OkButtonVisibility
        {
            get
            {
                // Ok is visible only in this case
                if (m_button != MessageBoxButton.OKCancel && m_button != MessageBoxButton.OK)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }
        /// <summary>
        /// Cancel is shown for OKCancel and YesNoCancel; with a plain OK box, Ok is the only
        /// button.
        /// </summary>
        public Visibility CancelButtonVisibility
        {
            get
            {
                // Cancel is visible only in this case
                if (m_button != MessageBoxButton.OKCancel && m_button != MessageBoxButton.YesNoCancel)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        public string Header
        {
            get
            {
                return m_header;
            }
            private set
            {
                SetProperty(ref m_header, value, nameof(Header));
            }
        }
        public string MessageText
        {
            get
            {
                return m_messageText;
            }
            private set
            {
                SetProperty(ref m_messageText, value, nameof(MessageText));
            }
        }

        /// <summary>
        /// Read by all four visibility getters; nothing changes it after construction.
        /// </summary>
        private MessageBoxButton m_button;
        private string m_header;
        private string m_messageText;
    }
}
