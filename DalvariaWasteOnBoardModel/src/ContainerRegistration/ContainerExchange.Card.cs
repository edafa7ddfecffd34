using System.Collections.Generic;

namespace Dalvaria.WasteOnBoard.Model.ContainerRegistration
{
  public partial class ContainerExchange
  {
    /// <summary>
    /// What a side of the exchange is, as a summary card shows it.
    /// </summary>
    public class ContainerSide
    {
      public ContainerSide(ContainerPickupType type, string container)
      {
        Description = type + " " + container;
      }

      public string Description { get; private set; }
    }

    public ContainerSide DepositedContainerType
    {
      get { return new ContainerSide(ContainerPickupType.Pickup, mDepositedContainer); }
    }

    public ContainerSide SetupContainerType
    {
      get { return new ContainerSide(ContainerPickupType.Delivery, mSetUpContainer); }
    }

    /// <summary>
    /// The input errors by position (0 is the first); empty when both containers are given and,
    /// for a registration, differ.
    /// </summary>
    public Dictionary<int, string> IsValid(bool registering)
    {
      var errors = new List<string>();
      if (string.IsNullOrWhiteSpace(mDepositedContainer))
        errors.Add("Deposited container is missing");
      if (string.IsNullOrWhiteSpace(mSetUpContainer))
        errors.Add("Set-up container is missing");
      if (registering && errors.Count == 0 && mDepositedContainer == mSetUpContainer)
        errors.Add("Deposited and set-up container are the same");
      var result = new Dictionary<int, string>();
      for (int i = 0; i < errors.Count; i++)
        result[i] = errors[i];
      return result;
    }
  }
}
