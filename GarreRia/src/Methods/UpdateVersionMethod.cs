/*
 * Version-update request that returns a list of version models and sends one int URL parameter as
 * "_".
 */
namespace GarreRia.Methods
{
    using System.Collections.Generic;
    using GarreRia.Attributes;
    using GarreRia.Models;

    public class UpdateVersionMethod : NetMethodBaseWithClientType<List<UpdateVersionModel>>
    {
        public override string Module => "vsesion.ashx";

        [URLParam("_", Required = true)]
        public int SecondZone { get; set; }
    }
}
