// Replacement for SnelStart's B2B API client (SnelStart.B2B.V2.Client), which no registry here serves:
// the models and enums that SnelStartWebservice names, with the members it sets and reads.
using System;
using System.Collections.Generic;

namespace SnelStart.B2B.V2.Client.Operations
{
    public enum BtwSoortModel
    {
        Geen,
        Laag,
        Hoog,
        HoogGereduceerd
    }

    public enum BtwBoekingSoortModel
    {
        Geen,
        Laag,
        Hoog,
        HoogGereduceerd,
        OverigInbegrepen,
        VerleggingGeen,
        VerleggingLaag,
        VerleggingHoog
    }

    public enum VerkoopBoekingBtwSoortModel
    {
        Geen,
        Laag,
        Hoog,
        HoogGereduceerd,
        OverigInbegrepen,
        VerleggingGeen,
        VerleggingLaag,
        VerleggingHoog
    }

    public class RelatieIdentifierModel
    {
        public Guid Id { get; set; }
    }

    public class GrootboekIdentifierModel
    {
        public Guid Id { get; set; }
    }

    public class LandIdentifierModel
    {
        public Guid Id { get; set; }
    }

    public class LandModel
    {
        public Guid Id { get; set; }
        public string Landcode { get; set; }
    }

    public class GrootboekModel
    {
        public Guid Id { get; set; }
        public int Nummer { get; set; }
        public string Omschrijving { get; set; }
    }

    public class AdresModel
    {
        public string Contactpersoon { get; set; }
        public string Straat { get; set; }
        public string Postcode { get; set; }
        public string Plaats { get; set; }
        public LandIdentifierModel Land { get; set; }
    }

    public class RelatieModel
    {
        public Guid Id { get; set; }
        public List<string> RelatieSoort { get; set; }
        public int Relatiecode { get; set; }
        public string Naam { get; set; }
        public AdresModel VestigingsAdres { get; set; }
        public AdresModel CorrespondentieAdres { get; set; }
        public DateTime ModifiedOn { get; set; }
        public string Telefoon { get; set; }
        public string MobieleTelefoon { get; set; }
        public string Email { get; set; }
        public string BtwNummer { get; set; }
        public bool Nonactief { get; set; }
        public string KvkNummer { get; set; }
        public bool UblBestandAlsBijlage { get; set; }
        public string Memo { get; set; }
        public string Iban { get; set; }
        public string Bic { get; set; }
        public string WebsiteUrl { get; set; }
    }

    public class BtwBoekingModel
    {
        public BtwBoekingSoortModel BtwSoort { get; set; }
        public decimal BtwBedrag { get; set; }
    }

    public class VerkoopBoekingBtwRegelModel
    {
        public VerkoopBoekingBtwSoortModel BtwSoort { get; set; }
        public decimal BtwBedrag { get; set; }
    }

    public class InkoopboekingRegelModel
    {
        public GrootboekIdentifierModel Grootboek { get; set; }
        public string Omschrijving { get; set; }
        public decimal Bedrag { get; set; }
        public BtwSoortModel BtwSoort { get; set; }
    }

    public class VerkoopBoekingRegelModel
    {
        public GrootboekIdentifierModel Grootboek { get; set; }
        public string Omschrijving { get; set; }
        public decimal Bedrag { get; set; }
        public BtwSoortModel BtwSoort { get; set; }
    }

    public class InkoopboekingModel
    {
        public Guid Id { get; set; }
        public RelatieIdentifierModel Leverancier { get; set; }
        public string Factuurnummer { get; set; }
        public DateTime Factuurdatum { get; set; }
        public decimal Factuurbedrag { get; set; }
        public string Boekstuk { get; set; }
        public string Omschrijving { get; set; }
        public InkoopboekingRegelModel[] Boekingsregels { get; set; }
        public BtwBoekingModel[] Btw { get; set; }
    }

    public class VerkoopBoekingModel
    {
        public Guid Id { get; set; }
        public RelatieIdentifierModel Klant { get; set; }
        public string Factuurnummer { get; set; }
        public DateTime Factuurdatum { get; set; }
        public decimal Factuurbedrag { get; set; }
        public string Boekstuk { get; set; }
        public string Omschrijving { get; set; }
        public VerkoopBoekingRegelModel[] Boekingsregels { get; set; }
        public VerkoopBoekingBtwRegelModel[] Btw { get; set; }
    }

    public class VerkoopBoekingBijlageContentModel
    {
        public Guid Id { get; set; }
        public Guid ParentIdentifier { get; set; }
        public string FileName { get; set; }
        public byte[] Content { get; set; }
    }

    public class InkoopBoekingBijlageContentModel
    {
        public Guid Id { get; set; }
        public Guid ParentIdentifier { get; set; }
        public string FileName { get; set; }
        public byte[] Content { get; set; }
    }

    public class InkoopFactuurModel
    {
    }
}
