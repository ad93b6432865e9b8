using System;


namespace ZendeDor.TradeManager.Binding
{
    /// <summary>
    /// Gives callers an object to hand to Windows Forms data binding.
    /// </summary>
    public interface IBaseDataSource
    {
        /// <remarks>
        /// Получить для привязки к FormsBinding.
        /// Иначе - object невозможен список.
        /// </remarks>
        object DataBindingObject { get; }
    }

    /// <summary>
    /// StartDataChanging and FinishDataChanging bracket a bulk update; ReloadStart and
    /// ReloadComplete bracket a full load.
    /// </summary>
    public interface IDataSource : IBaseDataSource
    {
        /// <summary>
        /// Игнорировать информацию об обновлении
        /// </summary>
        event EventHandler StartDataChanging;
        /// <summary>
        /// Необходимо обратить внимание на последующие обновления (t#3305)
        /// </summary>
        event EventHandler FinishDataChanging;
        /// <summary>
        /// Загрузка данных в объект из IDataSource
        /// </summary>
        event EventHandler ReloadStart;
        /// <summary>
        /// Raised after a full load ends.
        /// </summary>
        event EventHandler ReloadComplete;
    }
}
