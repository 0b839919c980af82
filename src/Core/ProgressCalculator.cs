/*
 * Maps per-item progress reports to one overall percentage from 0 to 100. Files share equal slices
 * of the range, and each folder counts as folderWeight files. The part left for folders is handed
 * out in shrinking steps, each a fixed fraction (inFolderStep) of what remains, so with the
 * default fraction the total approaches but does not reach 100 while folders are processed.
 * GetProgress keeps its position between calls and only advances when the index stays the same or
 * grows by one.
 */
using System;

namespace FileShredder.Core
{
    public class ProgressCalculator
    {
        const double DEFAULT_FOLDER_WEIGHT = 10.0;
        const double DEFAULT_INFOLDER_STEP = 0.25;

        double  fileProgressStep = 0.0;
        double  previousFoldersProgressStepLeft = 0.0;
        double  foldersProgressStepLeft = 0.0;
        double  previousItemProgressSent = 0.0;
        double  fileInFolderStep = 0.0;
        double  previousProgressSent = 0.0;
        double  folderProgressWeight = 0.0;
        uint    amountOfFiles = 0;
        uint    amountOfFolders = 0;
        uint    amountOfFilesProcessed = 0;

        public ProgressCalculator(  uint totalAmountOfFiles,
                                    uint totalAmountOfFolders,
                                    double folderWeight = DEFAULT_FOLDER_WEIGHT,
                                    double inFolderStep = DEFAULT_INFOLDER_STEP)
        {
            amountOfFiles           = totalAmountOfFiles;
            amountOfFolders         = totalAmountOfFolders;
            amountOfFilesProcessed  = 0;
            folderProgressWeight    = folderWeight;

            if (totalAmountOfFiles == 0 && totalAmountOfFolders == 0)
            {
                totalAmountOfFolders = 1;
            }
            if (folderWeight == 0)
            {
                folderWeight = 1;
            }

            if(totalAmountOfFiles > 0)
            {
                // For example, 3 files, 2 folders and weight 10 give 100 / (3 + 20) ≈ 4.35 per
                // file, which leaves about 86.96 for folders; the first folder step is a quarter
                // of that, about 21.74.
                fileProgressStep = 100 / (totalAmountOfFiles + (totalAmountOfFolders * folderProgressWeight));
            }

            previousFoldersProgressStepLeft = 100 - (fileProgressStep * totalAmountOfFiles);
            foldersProgressStepLeft         = previousFoldersProgressStepLeft * inFolderStep;
            fileInFolderStep                = inFolderStep;
        }
        
        public double GetProgress(uint fileIndex, double currentFileProgress)
        {
            Func<double, double, double, double> ProgressCalc = (double fileProgress, double step, double previousProgress) => 
            {
                return previousProgress + (step * (fileProgress / 100));
            };

            double progress = 0;

            // Same index again: the value is interpolated inside the current item, using the file
            // slice while files remain and the current folder step after that.
            if (fileIndex == amountOfFilesProcessed)
            {
                progress = ProgressCalc(currentFileProgress, (amountOfFilesProcessed < amountOfFiles ? fileProgressStep : foldersProgressStepLeft), previousItemProgressSent);
            }
            else if (fileIndex - amountOfFilesProcessed == 1)
            {
                // Next index: the slice of the finished item is banked before the new one is
                // interpolated. Because the indexes are unsigned, in the default unchecked context
                // an index below the processed count wraps to a large difference and falls to the
                // last branch.
                ++amountOfFilesProcessed;
                if (amountOfFilesProcessed > amountOfFiles)
                {
                    previousItemProgressSent += foldersProgressStepLeft;
                    if (previousFoldersProgressStepLeft != foldersProgressStepLeft)
                    {
                        // With inFolderStep 0.25 and 86.96 left, 21.74 is banked, 65.22 remains
                        // and the next step becomes 16.30; with inFolderStep 1 the remainder is
                        // not split again.
                        double foldersProgressLeft      = previousFoldersProgressStepLeft - foldersProgressStepLeft;
                        foldersProgressStepLeft         = foldersProgressLeft * fileInFolderStep;
                        previousFoldersProgressStepLeft = foldersProgressLeft;
                    }
                }
                else
                {
                    previousItemProgressSent = fileProgressStep * fileIndex;
                }

                progress = ProgressCalc(currentFileProgress, (amountOfFilesProcessed < amountOfFiles ? fileProgressStep : foldersProgressStepLeft), previousItemProgressSent);
            }
            else
            {
                // A skipped or earlier index leaves the reported value where it was.
                progress = previousProgressSent;
            }
            previousProgressSent = progress;
            return progress;
        }
    }
}
