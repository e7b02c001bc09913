using System;
using Microsoft.WindowsAzure.Storage.Blob;

namespace Catalogo.Data
{
    /// <summary>
    /// Builds the URI of a product photo in blob storage from its code; no network call is made.
    /// </summary>
    public class BlobManager
    {
        public static BlobManager Instance { get; } = new BlobManager();

        readonly CloudBlobContainer contenedor;

        BlobManager()
        {
            var cliente = new CloudBlobClient(new Uri(Constantes.BlobEndpoint));
            contenedor = cliente.GetContainerReference(Constantes.BlobContenedor);
        }

        public Uri GetBlobUri(string codigo)
        {
            return contenedor.GetBlockBlobReference(codigo + ".jpg").Uri;
        }
    }
}
