/*
 * Holds the known solar systems and starts one by Id; StartSolar throws InvalidOperationException
 * unless exactly one system has that Id.
 */
using System.Collections.Generic;
using System.Linq;
using FenroTia.Model;

namespace FenroTia.WPF.Controllers
{
    public class SolarController
    {
        public SolarController()
        {
            SolarSystems = new List<ISolarSystem>();
        }
        public List<ISolarSystem> SolarSystems { get; set; }

        public void StartSolar(int id)
        {

            var solarSystem = SolarSystems.Single(x => x.Id == id);
            solarSystem.Start();
        }
    }
}
