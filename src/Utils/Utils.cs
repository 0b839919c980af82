/*
 * Feeds a list of paths into the shredding queue one at a time and turns the per-path failures
 * into one report at the end, so a bad path does not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using FileShredder.Core;
using FileShredder.Translations;

namespace FileShredder.Utils
{
    public static class Utils
    {
        /// <summary>
        /// Queues each path; those refused are left out and named in one message box.
        /// </summary>
        public static void AddItemsToQueue(List<string> paths, ref IShreddingQueueManager manager, bool isFiles, IOwnerWindow owner)
        {
            var refused = new List<string>();
            foreach (var path in paths)
            {
                try
                {
                    // Only ArgumentException counts as a refusal; any other exception leaves the
                    // loop and the method, with the earlier paths already queued.
                    manager.addItemToQueue(path, isFiles);
                }
                catch (ArgumentException)
                {
                    refused.Add(path);
                }
            }

            // Nothing is shown when every path was accepted or the list was empty.
            if (refused.Count > 0)
            {
                UI.Utils.MessageBox.Show(owner,
                                         TranslationsManager.GetTranslation("Shredding Information"),
                                         TranslationsManager.GetTranslation("The following items couldn't be added to the queue:\\n") + String.Join("\n", refused),
                                         MessageBoxButton.OK);
            }
        }
    }
}
