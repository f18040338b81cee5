namespace com.syvoto.contracts.Plugins
{
    /// <summary>
    /// A plug-in named in Crux.config's ProcessorSettings (CruxConfigurationManager.GetProcessor):
    /// the application it comes from is told about an item before and after Crux acts on it.
    /// </summary>
    public interface IProcessor<T>
    {
        void FirePreprocessAction(T item);
        void FirePostprocessAction(T item);
    }
}
