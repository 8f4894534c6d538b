/*
 * Chooses how a counter printer renders a document; None matches no case in PrintService, so
 * nothing prints.
 */
namespace ObsaLia.Counter.Services;

public enum PrintMode
{
    None = 0,
    Html = 1,
    Crystal = 2,
    Rdlc = 3,
}
