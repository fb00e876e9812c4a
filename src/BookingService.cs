/*
 * Base class for booking services. The public Book methods run the shared Validation on each
 * booking and hand only the bookings that pass to the subclass's DoBookingService, folding every
 * failure into one Result. Validation is protected so subclasses can switch checks on. Subclasses
 * must book a single booking; the list overload loops over that unless it is overridden.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CalvaDor.AccountancyBookingLibrary.Entities;

namespace CalvaDor.AccountancyBookingLibrary
{
    public abstract class BookingService
    {
        public SoftwareService Name { get; protected set; }
        public BookingType BookingType { get; set; }
        public List<string> OpenInvoiceNumbers { get; set; } = new List<string>();
        protected Validation Validation { get; } = new Validation();

        public async Task<Result> Book(Booking booking)
        {
            var validation = Validation.Validate(booking);
            if (!validation.Valid)
            {
                return validation;
            }

            return await DoBookingService(booking);
        }

        /// <summary>
        /// A failing booking does not stop the rest: with three bookings of which one fails
        /// validation, the other two are still booked, and the result is Valid false with that
        /// booking's errors plus any errors from booking.
        /// </summary>
        public async Task<Result> Book(List<Booking> bookings)
        {
            var result = new Result { Valid = true };
            var validBookings = new List<Booking>();

            foreach (var booking in bookings)
            {
                var validation = Validation.Validate(booking);
                if (validation.Valid)
                {
                    validBookings.Add(booking);
                }
                else
                {
                    result.Valid = false;
                    result.Errors.AddRange(validation.Errors);
                }
            }

            if (validBookings.Count > 0)
            {
                Merge(result, await DoBookingService(validBookings));
            }

            return result;
        }

        protected abstract Task<Result> DoBookingService(Booking booking);

        protected virtual async Task<Result> DoBookingService(List<Booking> bookings)
        {
            var result = new Result { Valid = true };

            foreach (var booking in bookings)
            {
                Merge(result, await DoBookingService(booking));
            }

            return result;
        }

        public virtual Task<Result> ValidateConfigSettings()
        {
            return Task.FromResult(new Result { Valid = true });
        }

        /// <summary>
        /// Merge only ever turns Valid off, never back on, so one failing part makes the whole
        /// result invalid while errors pile up in order.
        /// </summary>
        private static void Merge(Result result, Result booked)
        {
            if (!booked.Valid)
            {
                result.Valid = false;
            }
            result.Errors.AddRange(booked.Errors);
        }
    }
}
