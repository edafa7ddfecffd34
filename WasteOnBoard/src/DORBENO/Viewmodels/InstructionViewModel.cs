/*
 * Holds one instruction's text, title, author, date, image and pictures for a cell, along with the
 * cell's inline, expanded and speech flags. The line properties estimate how many display lines
 * the description needs. Each newline-separated paragraph is divided by a per-line character
 * budget that depends on orientation. Collapsed, at most two of those lines show, and HasMore
 * tells whether expanding would reveal more.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreGraphics;
using Foundation;
using UIKit;
using Dalvaria.WasteOnBoard.Model.Attachment;

namespace WasteOnBoard.DORBENO.Viewmodels
{
    public class InstructionViewModel
    {
        #region Consts
        /// <summary>
        /// Characters per estimated line: 120 in portrait and 200 in landscape.
        /// </summary>
        private const int DescSizePortrait = 120;
        private const int DescSizeLandscape = 200;
        const int Dots = 3;

        const Char Padding = '.';

        /// <summary>
        /// The number of lines shown while the cell is collapsed.
        /// </summary>
        const int CollapsedLines = 2;
        #endregion

        #region Fields

        private int _id;
        private string _description;
        private string _title;
        private string _author;
        private UIImage _image;
        private bool _landscape = false;

        #endregion

        #region Computed Properties

        public int Id
        {
            set { _id = value; }
        }

        /// <summary>
        /// Returns the same full stored text as InstructionText.
        /// </summary>
        public string DescriptionSmall
        {
            get { return _description; } 
        }

        public DateTime Date
        {
            set; get;
        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
            }
        }

        public string Description
        {
            set
            {
                _description = value;
            }
        }

        public string Author
        {
            get { return _author; }
            set
            {
                _author = value;
            }
        }

        public UIImage Image
        {
            get { return _image; }
            set
            {
                _image = value;

            }
        }
        public bool IsLandscape
        {
            set
            {
                _landscape = value;
            }
        }

        /// <summary>
        /// Set from outside and read only by ImageData.
        /// </summary>
        public Dictionary<string, Picture> Pictures
        {
            set; private get;
        }

        /// <summary>
        /// The full description, as a cell shows it once expanded.
        /// </summary>
        public string InstructionText
        {
            get { return _description; }
        }

        /// <summary>
        /// The first picture's bytes, or null when the instruction has none.
        /// </summary>
        public byte[] ImageData
        {
            // Pictures whose Data is null are skipped. An empty dictionary gives null, and the
            // dictionary's enumeration order decides which picture counts as first.
            get { return Pictures == null ? null : Pictures.Values.Select(p => p.Data).FirstOrDefault(d => d != null); }
        }

        /// <summary>
        /// The cell's state: shown inline in a list, expanded, expanded by the driver, with speech.
        /// </summary>
        public bool Inline { get; set; }
        public bool ShowExpanded { get; set; }
        public bool UserSetExpandedState { get; set; }
        public bool ShowSpeechControls { get; set; }

        /// <summary>
        /// Lines of the full description, a line holding as many characters as the shortened
        /// description for the orientation; collapsed, at most CollapsedLines show.
        /// </summary>
        public int LineCountAfter
        {
            get
            {
                int size = _landscape ? DescSizeLandscape : DescSizePortrait;
                // Ceiling division per paragraph, with at least 1 each. Portrait example: "abc\n"
                // followed by 250 characters gives 1 + (250+119)/120 = 1 + 3 = 4. A null
                // description counts as one line.
                return Math.Max(1, (_description ?? string.Empty).Split('\n').Sum(l => Math.Max(1, (l.Length + size - 1) / size)));
            }
        }

        public int LineCountBefore
        {
            // Example: 4 estimated lines gives 2 here; a single line gives 1.
            get { return Math.Min(CollapsedLines, LineCountAfter); }
        }

        public bool HasMore
        {
            // True only when the estimate exceeds the two collapsed lines.
            get { return LineCountAfter > LineCountBefore; }
        }

        public UIColor InstructionTitleBackgroundColor
        {
            // A clear title background inline, dark gray otherwise.
            get { return Inline ? UIColor.Clear : UIColor.DarkGray; }
        }
        #endregion

        private InstructionViewModel(){}

        public InstructionViewModel(bool landscape)
        {
            _landscape = landscape;
        }

        /// <summary>
        /// Copies id, description, title, author and date from the instruction; Image and Pictures
        /// stay unset until assigned.
        /// </summary>
        public InstructionViewModel(bool landscape, Dalvaria.WasteOnBoard.Model.Instruction.Instruction instruction, Int32 position)
        {
            _id = instruction.InstructionId;
            _description = instruction.Description;
            _title = instruction.Section;
            _author = instruction.Author;
            Date = instruction.Time.Date;

            _landscape = landscape;
        }

    }
}
