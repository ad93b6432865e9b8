using System;
using System.Runtime.Serialization;

namespace PortfolioCommon.dialogs
{
    /// <summary>
    /// Класс размера одной колонки
    /// </summary>
    [Serializable]
    public class ColWidth : ISerializable
    {
        #region Private fields
        private int _width;
        private bool _isFixed;
        private double _pcnt;
        #endregion

        #region Properties
        /// <summary>
        /// Размер колонки в пикселах
        /// </summary>
        public int Width { get { return _width; } set { _width = value; } }
        /// <summary>
        /// Задаем перопорцию изменения
        /// </summary>
        public bool IsFixed { get { return _isFixed; } set { _isFixed = value; } }
        /// <summary>
        /// Pcnt defaults to 0.01 in the parameterless constructor.
        /// </summary>
        public double Pcnt { get { return _pcnt; } set { _pcnt = value; } }
        #endregion

        #region Constructors

        /// <summary>
        /// Called by the formatter on deserialize. It runs the default constructor first, so any
        /// field not read here keeps its default; IsFixed is read but never assigned, so it stays
        /// true.
        /// </summary>
        public ColWidth(SerializationInfo info, StreamingContext context) : this() 
        {
            // Get the set of serialized members.  Member names must match the property names.
            Int32 version = info.GetInt32("Version");

            this._width = info.GetInt32("Width");
            this._pcnt = info.GetDouble("Pcnt");
            bool isFixed = info.GetBoolean("IsFixed");
        }

        public ColWidth() {
            _width = 20;
            _pcnt = 0.01;
            _isFixed = true;
        }
        #endregion

        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // You can use any custom name for your name-value pair. But make sure you
            // read the values with the same name. For ex:- If you write EmpId as "EmployeeId"
            // then you should read the same with "EmployeeId"

            info.AddValue("Version", 1);
            info.AddValue("Width", this._width);
            info.AddValue("Pcnt", this._pcnt);
            info.AddValue("IsFixed", this._isFixed);
        }
        #endregion
    }
}
