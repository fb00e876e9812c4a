// Replacement for a SnelStart administration behind the B2B API, in memory and found by its koppelsleutel:
// landen, grootboeken, relaties, verkoop- and inkoopboekingen and their bijlagen.
using System;
using System.Collections.Generic;
using System.Linq;
using SnelStart.B2B.V2.Client.Operations;

namespace SnelStart.B2B.V2.Client
{
    public class SnelStartAdministration
    {
        private static readonly Dictionary<string, SnelStartAdministration> Administrations = new Dictionary<string, SnelStartAdministration>();

        public List<LandModel> Landen { get; } = new List<LandModel>();
        public List<GrootboekModel> Grootboeken { get; } = new List<GrootboekModel>();
        public List<RelatieModel> Relaties { get; } = new List<RelatieModel>();
        public List<VerkoopBoekingModel> Verkoopboekingen { get; } = new List<VerkoopBoekingModel>();
        public List<InkoopboekingModel> Inkoopboekingen { get; } = new List<InkoopboekingModel>();
        public Dictionary<Guid, byte[]> Bijlagen { get; } = new Dictionary<Guid, byte[]>();

        public static SnelStartAdministration Open(string koppelsleutel)
        {
            lock (Administrations)
            {
                if (!Administrations.ContainsKey(koppelsleutel))
                {
                    Administrations[koppelsleutel] = new SnelStartAdministration();
                }
                return Administrations[koppelsleutel];
            }
        }

        public Guid AddLand(string landcode)
        {
            var land = new LandModel { Id = Guid.NewGuid(), Landcode = landcode };
            Landen.Add(land);
            return land.Id;
        }

        public Guid AddGrootboek(int nummer, string omschrijving)
        {
            var grootboek = new GrootboekModel { Id = Guid.NewGuid(), Nummer = nummer, Omschrijving = omschrijving };
            Grootboeken.Add(grootboek);
            return grootboek.Id;
        }

        internal static SnelStartAdministration Find(string koppelsleutel)
        {
            lock (Administrations)
            {
                return koppelsleutel != null && Administrations.ContainsKey(koppelsleutel) ? Administrations[koppelsleutel] : null;
            }
        }

        internal string Check(Guid? relatie, IEnumerable<Guid?> grootboeken)
        {
            if (Relaties.All(r => r.Id != relatie))
            {
                return "Relatie bestaat niet";
            }
            var onbekend = grootboeken.FirstOrDefault(g => Grootboeken.All(b => b.Id != g));
            return onbekend == null ? null : $"Grootboek {onbekend} bestaat niet";
        }
    }
}
