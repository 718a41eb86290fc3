/*
 * Declares two parameterless calls for configuration objects: Initialize and
 * OnBeforeSerialization.
 */
namespace DataModel.Configuration
{
    public interface IConfiguration
    {
        void Initialize();
        void OnBeforeSerialization();
    }
}
