/*
 * Lists, loads, saves and deletes application users with their module grants. Edit and create
 * share CreateNewUserAccess, which updates the user found by UserId or adds a new one.
 * LoadEditForm also computes HasPayments, which DeleteUserAccess uses to choose between removing a
 * user and only deactivating them.
 */
using System.Web.Helpers;
using ClassLibrary.Service.UserAccessModule.Models;

namespace ClassLibrary.Service.UserAccessModule;

public class UserAccessService
{
    public UserAccessDataVM GetUserAccess(UserAccessSearchFormVM model)
    {
        using var db = new DatabaseContext();
        // Case-insensitive substring match on email plus space plus name; a null keyword becomes
        // "" and matches every user.
        return new() { Keyword = model.Keyword, Users = db.Users.Where(u => (u.Email + " " + u.Name).ToLower().Contains((model.Keyword ?? "").ToLower())).OrderBy(u => u.Name).ToList() };
    }

    public UserAccessEditVM LoadEditForm(int id)
    {
        using var db = new DatabaseContext();
        return db.Users.Where(u => u.UserId == id).Select(u => new UserAccessEditVM { UserId = id, Email = u.Email, Name = u.Name, IsActive = u.IsActive, Modules = u.UserModules.Select(m => m.Module).OrderBy(m => m).ToList(),
            HasPayments = db.Payments.Any(p => p.UserId == id) || db.PaymentCancellations.Any(p => p.UserId == id) }).Single();
    }

    public UserAccessDetailVM LoadDetailForm(int id) => LoadEditForm(id);

    public void EditUserAccess(UserAccessEditVM model) => CreateNewUserAccess(model);

    public int CreateNewUserAccess(UserAccessDetailVM model)
    {
        using var db = new DatabaseContext();
        // Email is set only when a user is added, so an edit never changes it; UserModules is
        // loaded so that the list assigned below replaces the existing rows.
        var user = db.Users.Include(u => u.UserModules).SingleOrDefault(u => u.UserId == model.UserId) ?? db.Add(new User { Email = model.Email }).Entity;
        user.Name = model.Name;
        user.IsActive = model.IsActive;
        // A null password keeps the stored hash, so an edit with no password leaves it unchanged.
        user.Password = model.Password == null ? user.Password : Crypto.HashPassword(model.Password);
        // DEFAULT is always granted, and Distinct keeps it from appearing twice when the form
        // already includes it.
        user.UserModules = model.Modules.Append(ModuleEnum.DEFAULT).Distinct().Select(m => new UserModule { Module = m }).ToList();
        db.SaveChanges();
        return user.UserId;
    }

    public void DeleteUserAccess(UserAccessDetailVM model)
    {
        using var db = new DatabaseContext();
        var user = db.Users.Find(model.UserId);
        user.IsActive = false;
        // If the user recorded any payment or payment cancellation, the row is kept and only
        // deactivated.
        if (!LoadEditForm(model.UserId).HasPayments)
        {
            db.Remove(user);
        }
        db.SaveChanges();
    }
}
