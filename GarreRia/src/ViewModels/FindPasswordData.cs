/*
 * Carries the phone or email, the verification code and the route type from the recovery step to
 * the password reset step.
 */
using GarreRia.Messages;
using GarreRia.Methods;
using GarreRia.Services;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System;

namespace GarreRia.ViewModels
{
    public class FindPasswordData
    {
        public string Type { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        public string Code { get; set; }
    }
}
