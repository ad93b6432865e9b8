namespace PaperTrading
{
}
