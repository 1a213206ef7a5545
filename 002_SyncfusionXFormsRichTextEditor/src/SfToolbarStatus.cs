namespace Syncfusion.XForms.RichTextEditor
{
    using System;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Json;
    using System.Linq;
    using System.Drawing;

    /// <summary>
    /// Specifies the properties of active toolbar buttons and corresponsive styling values
    /// </summary>
    [DataContract]
    public class SfToolbarStatus
    {
        #region Properties and Fields

        /// <summary>
        /// Gets or sets value indicating subscript/superscript
        /// </summary>
        [DataMember]
        public bool subscript { get; set; }

        [DataMember]
        public bool superscript { get; set; }

        /// <summary>
        /// Gets or sets value indicating blod/italic/underline styles
        /// </summary>
        [DataMember]
        public bool bold { get; set; }

        [DataMember]
        public bool italic { get; set; }

        [DataMember]
        public bool underline { get; set; }

        /// <summary>
        /// Gets or sets value indicating fontcolor value.
        /// </summary>
        [DataMember]
        public string fontcolor
        {
            get
            {
                return fontColor;
            }
            set
            {
                // Stores the hex form, so reading it back returns "FF0000", not the rgb text that
                // was set.
                fontColor = ConvertRgbToHexString(value);
            }
        }

        /// <summary>
        /// Gets or sets value indicating backgroundcolor value in rgb format.
        /// </summary>
        [DataMember]
        public string backgroundcolor
        {
            get
            {
                return backColor;
            }
            set
            {
                backColor = ConvertRgbToHexString(value);
            }
        }

        /// <summary>
        /// Gets or sets value indicating fontsize value.
        /// </summary>
        [DataMember]
        public string fontsize { get; set; }

        /// <summary>
        /// Gets or sets alignment value defining the styles of aligmnet  buttons.
        /// </summary>
        [DataMember]
        public string alignments { get; set; }

        /// <summary>
        /// Gets or sets value indicating orderdlist/unorderded styles
        /// </summary>
        [DataMember]
        public bool orderedlist { get; set; }

        [DataMember]
        public bool unorderedlist { get; set; }

        /// <summary>
        /// Gets or sets formats values defining the styles of format types comboBox.
        /// </summary>
        [DataMember]
        public string formats { get; set; }

        /// <summary>
        /// Gets or sets value indicating createLink.
        /// </summary>
        [DataMember]
        public bool createlink { get; set; }

        /// <summary>
        /// Both colours start empty so they read as unset until a value is assigned.
        /// </summary>
        private string backColor = string.Empty;

        private string fontColor = string.Empty;
        #endregion

        /// <summary>
        /// Turns a CSS colour like "rgb(255, 0, 0)" into "FF0000". Null or any text without "rgb"
        /// gives an empty string.
        /// </summary>
        private string ConvertRgbToHexString(string color)
        {
            if (color != null && color.Contains("rgb"))
            {
                color = color.Replace(" ", string.Empty);
                color = color.Replace("rgba", string.Empty);
                color = color.Replace("rgb", string.Empty);
                color = color.Replace("(", string.Empty);
                color = color.Replace(")", string.Empty);
                // Each of the first three parts must parse as an integer, otherwise int.Parse throws; "rgba" input
                // leaves a fourth part that is not used.
                int[] values = color.Split(',').Take(3).Select(item => int.Parse(item)).ToArray();
                // Color.FromArgb throws if a component is outside 0 to 255.
                Color backgroundColor = Color.FromArgb(values[0], values[1], values[2]);
                var hexString = backgroundColor.R.ToString("X2") + backgroundColor.G.ToString("X2") + backgroundColor.B.ToString("X2");
                // The default text colour 333333 is reported as empty, so it counts as no colour
                // set.
                return hexString == "333333" ? string.Empty : hexString;
            }
            else
                return string.Empty;
        }
    }
}
