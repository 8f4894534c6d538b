namespace ObsaLia.Models.MasterModels;

/// <summary>A group of clients, as a client refers to its own.</summary>
public class ClientGroup
{
}
