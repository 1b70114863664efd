using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Esc2_counter_remote
{
    public class cropCm
    {
        /// <summary>
        /// Fields stay null after the parameterless constructor until add_Paras or clearData sets
        /// them.
        /// </summary>
        public string cropName { get; set; }  // save crop info from esc2
        public string package_No { get; set; }    // save package no info from esc2
        public string kernelNo_perpack { get; set; }  // save kernel no per package info from esc2
        public string speed { get; set; } // save dff speed info from esc2
        public cropCm(string crop, string speed, string sourceID, string packID, string packNo,string kernelNo)
        {
            this.cropName = crop;
            this.speed = speed;
            this.package_No = packNo;
            this.kernelNo_perpack = kernelNo;

        }
        public cropCm()
        {
            this.cropName = "";
        }
        /// <summary>
        /// Needs at least six entries, or indexing throws; entries 2 and 3 are skipped. For
        /// ["wheat","3","x","y","10","250"], package_No is "10" and kernelNo_perpack is "250".
        /// </summary>
        public void add_Paras(List<string> para)
        {
            this.cropName = para[0];
            this.speed = para[1];
            this.package_No = para[4];
            this.kernelNo_perpack = para[5];

        }
        public void clearData()
        {
            this.speed = "";
            this.package_No = "";
            this.kernelNo_perpack = "";
            this.cropName = "";
        }


    }
}
