using System.Linq;
using System.Threading.Tasks;
using be.cyladex.nbtfile.doip;
using be.cyladex.prosoft.Classes.cloud;
using be.cyladex.prosoft.Classes.cloud.Models;

namespace be.cyladex.prosoft.Classes.Extensions
{
    public static class DoipTableManagerEx
    {
        /// <summary>
        /// Makes a cloud installation of this name holding the project's central units (those
        /// with a serial number), links the project to it (NbtMetaData.CloudIdentifier) and makes
        /// it the workspace's installation.
        /// </summary>
        public static async Task<InstallationInfo> AddInstallationToDoipAsync(this DoipTableManager manager, string name, CloudService cloudService)
        {
            DoipTable table = manager.DoipTable;
            var centralUnits = table.Centrales.Values
                .Where(c => c.GetSerialNumberAsInt() > 0)
                .Select(c => c.ToCentralUnitInfo())
                .ToList();
            InstallationInfo installation = await cloudService.CreateInstallationAsync(name, centralUnits).ConfigureAwait(true);
            table.NbtMetaData.CloudIdentifier = installation.Id;
            WorkspaceContext.Current.Installation = installation;
            return installation;
        }

        /// <summary>
        /// Deletes the installation from the cloud and unlinks the project from it.
        /// </summary>
        public static async Task RemoveDoipTableFromInstallationAsync(this DoipTableManager manager, InstallationInfo installation, CloudService cloudService)
        {
            await cloudService.DeleteInstallationAsync(installation.Id).ConfigureAwait(true);
            if (manager.DoipTable != null && manager.DoipTable.NbtMetaData.CloudIdentifier == installation.Id)
                manager.DoipTable.NbtMetaData.CloudIdentifier = 0;
            if (ReferenceEquals(WorkspaceContext.Current.Installation, installation))
                WorkspaceContext.Current.Installation = null;
        }
    }
}
