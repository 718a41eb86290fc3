/*
 * Thin wrapper over DataContractJsonSerializer that writes and reads objects on a stream the
 * caller owns and disposes. The async variants just run the synchronous calls on the thread pool.
 */
namespace DataModel.Services
{
    using DataModel.Configuration;

    using System.IO;
    using System.Runtime.Serialization.Json;
    using System.Security.Cryptography;
    using System.Threading.Tasks;

    public class JsonSerializer
    {
        #region Contructor

        public JsonSerializer()
        {
        }

        #endregion

        public async Task SerializeAsync<T>(Stream stream, T t)
        {
            await Task.Run(() => this.Serialize(stream, t));
        }

        public void Serialize<T>(Stream stream, T t)
        {
            // Uses the runtime type when t is not null, so a derived object is written with its
            // own contract rather than T's.
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(t != null ? t.GetType() : typeof(T));
            serializer.WriteObject(stream, t);
        }

        public async Task<T> DeserializeAsync<T>(Stream stream)
        {
            return await Task.Run(() => this.Deserialize<T>(stream));
        }

        public T Deserialize<T>(Stream stream)
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));

            return (T)serializer.ReadObject(stream);
        }
    }
}
