namespace CydeMex.Utilities
{
    public delegate void GenericAction<T>(T item);
}
