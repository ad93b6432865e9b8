/*
 * Holds the widths of a set of columns as a list of ColWidth entries and saves it through
 * ISerializable. GetObjectData writes a version number of 1 under "Version" and the list under
 * "Cols". The serialization constructor reads both keys back, so the two key names must stay in
 * step.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PortfolioCommon.dialogs
{
    /// <summary>
    /// Класс хранения настроек ширины колонок
    /// </summary>
    [Serializable]
    public class ColSettings : ISerializable
    {
        #region Private fields

        /// <summary>
        /// Массив колонок
        /// </summary>
        private List<ColWidth> m_cols;
        #endregion
        #region Properties
        /// <summary>
        /// Массив колонок
        /// </summary>
        public List<ColWidth> Cols {
            get { return m_cols; }
        }
        #endregion
        #region Constructors

        /// <summary>
        /// The list is stored by reference and Cols returns that same instance, so changes the
        /// caller makes later are what gets serialized. A null list is accepted as is.
        /// </summary>
        public ColSettings(List<PortfolioCommon.dialogs.ColWidth> cols) {
            m_cols = cols;
        }
        // Constructor for serializers...
        internal ColSettings(SerializationInfo info, StreamingContext context)
        {
            Int32 version = info.GetInt32("Version");
            m_cols = (List<ColWidth>)info.GetValue("Cols", typeof(List<ColWidth>));
        }
        #endregion

        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Version", 1);        // Release 1.0.0
            info.AddValue("Cols", m_cols);
        }
        #endregion

    }
}
