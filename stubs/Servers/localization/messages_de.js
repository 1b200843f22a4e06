/* Stand-in for the outside internet: a small German message table for a form validator. */
jQuery.extend(jQuery.validator.messages, {
  required: "Bitte füllen Sie dieses Feld aus.",
  email: "Bitte geben Sie eine gültige E-Mail-Adresse ein.",
  number: "Bitte geben Sie eine Zahl ein.",
  maxlength: jQuery.validator.format("Bitte höchstens {0} Zeichen eingeben.")
});
