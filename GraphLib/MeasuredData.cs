/*
 * Groups one measurement's header, parameters and content rows with an optional axis set and a
 * source file name. The three-part constructor leaves the axis set null. The two-part constructor
 * leaves header and parameter null and supplies the axis set instead.
 */
namespace GraphLib {
    /// <summary>
    /// Measured data class
    /// <para lang="ja">データクラス</para>
    /// </summary>
    public class MeasuredData {
        private MeasuredDataHeader header;
        private MeasuredDataParameter parameter;
        private MeasuredDataContent content;
        private AxisSet displaySetting;

        public string Filename {
            get { return this.filename; }
            set { this.filename = value; }
        }

        public MeasuredDataHeader Header {
            get { return this.header; }
        }

        public MeasuredDataParameter Parameter {
            get { return this.parameter; }
        }

        public MeasuredDataContent Content {
            get { return this.content; }
        }

        public AxisSet DisplaySetting {
            get { return this.displaySetting; }
        }

        /// <summary>
        /// Empty rather than null until a caller sets it.
        /// </summary>
        private string filename = "";

        public MeasuredData(MeasuredDataHeader header, MeasuredDataParameter parameter, MeasuredDataContent content) {
            this.header = header;
            this.parameter = parameter;
            this.content = content;
            this.displaySetting = null;
        }

        public MeasuredData(MeasuredDataContent content, AxisSet displaySetting)
            : this(null, null, content) {

            this.displaySetting = displaySetting;
        }
    }
}
