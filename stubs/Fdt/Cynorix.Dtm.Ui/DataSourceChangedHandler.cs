// Stand-in for the FDT 2 standard's DataSourceChangedHandler delegate.
namespace Cynorix.Dtm.Ui
{
    public delegate void DataSourceChangedHandler(DataSource newDataSource);
}
