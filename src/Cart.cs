using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Shopping Cart class - stores items chosen by a visitor as its user.
/// </summary>
public class Cart
{

    // A list of the items in the cart
    private List<CartItem> _Items = new List<CartItem>();

    /// Construct and empty cart object
    public Cart()
    {
    }

    // Public method for accessing the list of cart items
    public List<CartItem> Items
    {
        get { return _Items; }
    }

    /// Public method for accessing the current total value of the cart
    public decimal TotalValue
    {
        get { return _Items.Sum(p => p.Price); }
    }

    /// Add an item to the cart - public method
    public void AddItem(int productID, string size, decimal price)
    {
        CartItem newItem = new CartItem();
        newItem.ProductID = productID;
        newItem.Size = size;
        newItem.Price = price;

        _Items.Add(newItem);
    }


    // Empty the cart
    public void Clear()
    {
        _Items.Clear();
    }


    // Remove a single item from the cart
    public void RemoveItem(int index)
    {
        _Items.RemoveAt(index);
    }
}
